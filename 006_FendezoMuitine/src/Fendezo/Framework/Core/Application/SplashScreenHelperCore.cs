/*
 * Shows a borderless window the size of the subclass's logo, centred on screen and left out of the
 * taskbar, and closes it on request. Show and Close may each be called more than once, because the
 * splashForm field tells whether a window is open.
 */
using System.Drawing;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Framework.Core.Application
{
    /// <summary>
    /// The picture shown while the program starts. A program gives the picture (GetLogoImage).
    /// </summary>
    public abstract class SplashScreenHelperCore
    {
        private Form splashForm;

        protected SplashScreenHelperCore(Factory factory)
        {
            Factory = factory;
        }

        public Factory Factory { get; private set; }

        protected abstract Image GetLogoImage();

        public void Show()
        {
            if (splashForm != null) return;

            var image = GetLogoImage();
            splashForm = new Form
            {
                FormBorderStyle = FormBorderStyle.None,
                StartPosition = FormStartPosition.CenterScreen,
                ShowInTaskbar = false,
                ClientSize = image.Size
            };
            // Normal size mode draws the image unscaled at the top left, which fills the window
            // exactly because the client area is the image's size.
            splashForm.Controls.Add(new PictureBox { Image = image, Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Normal });
            splashForm.Show();
            // Refresh paints the window at once, so it shows even before the application's message
            // loop runs.
            splashForm.Refresh();
        }

        public void Close()
        {
            if (splashForm == null) return;
            splashForm.Close();
            splashForm.Dispose();
            // Cleared so a later Show opens a new window.
            splashForm = null;
        }
    }
}
