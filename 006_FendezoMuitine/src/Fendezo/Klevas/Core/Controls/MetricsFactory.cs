using System.Drawing;
using Fendezo.Klevas.Core.Application;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// Fonts for text drawn by the program itself.
	/// </summary>
	public static class MetricsFactory
	{
		/// <summary>
		/// The font controls show text in; the system's default before the user interface starts.
		/// </summary>
		public static Font TextFont
		{
			get { return UiSystem.IsInitialized ? UiSystem.Instance.Factory.Metrics.DefaultFont : SystemFonts.DefaultFont; }
		}
	}
}
