namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// Button numbers of a yes/no warning box: the first button is 1.
	/// </summary>
	public static class YesNoAnswer
	{
		public const int Yes = 1;
		public const int No = 2;
	}
}
