using System.Drawing;

namespace Fendezo.Klevas.Core.Controls
{
	public static class GridExportTypeExtensions
	{
		/// <summary>
		/// The small picture of an export destination. The repository holds no pictures for
		/// them, so it is a blank picture of the small button size.
		/// </summary>
		public static Image GetExportTypeImage(this GridExportType exportType)
		{
			return new Bitmap(16, 16);
		}
	}
}
