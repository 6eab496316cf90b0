namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// Button numbers returned by the warning boxes: the first button is 1.
	/// </summary>
	public static class UiMessageBoxResult
	{
		public const int OK = 1;
		public const int Yes = 1;
		public const int No = 2;
		public const int Cancel = 2;
	}
}
