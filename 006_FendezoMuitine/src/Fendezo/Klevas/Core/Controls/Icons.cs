using System.Drawing;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// Small pictures for buttons. The repository holds no picture files, so each is a blank
	/// placeholder of its size.
	/// </summary>
	public static class Icons
	{
		public static Image Calculator
		{
			get { return new Bitmap(16, 16); }
		}
	}
}
