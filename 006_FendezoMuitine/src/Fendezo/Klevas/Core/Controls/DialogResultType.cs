namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// Results of IUiForm.UiShowDialog: 1 when the form was accepted, 2 when it was cancelled.
	/// </summary>
	public static class DialogResultType
	{
		public const int OK = 1;
		public const int Cancel = 2;
	}
}
