/*
 * Returns a new picture control over a fresh PictureBox each time PictureBox is read.
 */
using System.Drawing;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	public class WinFormsPicturesFactory : UiPicturesFactory
	{
		public override IUiPictureControl PictureBox { get { return new WinFormsPictureBox(new PictureBox()); } }
	}
}
