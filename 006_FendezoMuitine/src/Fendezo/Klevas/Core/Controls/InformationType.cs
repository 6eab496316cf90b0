namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// How a descriptor shows a text that is not a field's caption.
	/// </summary>
	public enum InformationType
	{
		/// <summary>
		/// A plain label telling something about the form.
		/// </summary>
		InformationLabel
	}
}
