namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A button.
	/// </summary>
	public interface IUiButtonControl : IUiBindableControl
	{
		UiFlatStyle UiFlatStyle { get; set; }
		BindCollation Collation { get; set; }
		/// <summary>
		/// Alt and this character press the button anywhere in its window; '\0' for none.
		/// </summary>
		char ShortcutKeyChar { get; set; }
		void SetImage(System.Drawing.Image image);
	}
}
