/*
 * Reports the Windows Forms default control font as the default font.
 */
using System.Drawing;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	public class WinFormsMetrics : UiMetrics
	{
		public override Font DefaultFont { get { return Control.DefaultFont; } }
	}
}
