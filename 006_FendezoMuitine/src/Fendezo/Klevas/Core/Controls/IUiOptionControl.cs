namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A group of option (radio) buttons bound to one value: the number of the option chosen.
	/// </summary>
	public interface IUiOptionControl : IUiBindableControl
	{
		/// <summary>
		/// The options flow left to right instead of top to bottom.
		/// </summary>
		bool IsHorizontalFlow { get; set; }
		/// <summary>
		/// The value the first option stands for; the next ones count up from it.
		/// </summary>
		int SelectionStart { get; set; }
		/// <summary>
		/// Adds an option; a null caption keeps its number without showing an option.
		/// </summary>
		void Add(string caption);
	}
}
