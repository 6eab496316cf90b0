using System.Drawing;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// How a row or cell is drawn: a font and colours; null keeps the list's own.
	/// </summary>
	public class CellFormat
	{
		public CellFormat()
		{
		}

		public CellFormat(Font font, Color? backColor = null, Color? foreColor = null)
		{
			Font = font;
			BackColor = backColor;
			ForeColor = foreColor;
		}

		public Font Font { get; set; }
		public Color? BackColor { get; set; }
		public Color? ForeColor { get; set; }
	}
}
