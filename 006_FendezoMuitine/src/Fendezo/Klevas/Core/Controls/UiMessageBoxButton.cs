namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// Button numbers returned by the warning boxes: the first button is 1.
	/// </summary>
	public static class UiMessageBoxButton
	{
		public const int OK = 1;
		public const int Cancel = 2;
	}
}
