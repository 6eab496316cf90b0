using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using Fendezo.Framework.Resources;
using Fendezo.Klevas.Core.Controls;

using System;

namespace Fendezo.Klevas.Core.Application
{
    public class SplashScreenHelper : Framework.Core.Application.SplashScreenHelperCore
    {
        public SplashScreenHelper(Factory factory) : base(factory)
        {
        }

        protected override Image GetLogoImage()
        {
            FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            Version version = new Version(fvi.FileMajorPart, fvi.FileMinorPart, fvi.FileBuildPart, fvi.FilePrivatePart);
            string versionString = string.Format("Muitinė v{0}.{1}", version.Major, version.Minor);

            string version2 = string.Format("Version: {0}", version.ToString());
            // The year is the current clock year at display time.
            string copyRight = "© UAB \"Fendezo\"" + DateTime.Now.Year.ToString();

            Image output = BitmapResources.FendezoLogo;
            using (Graphics graphics = Graphics.FromImage(output))
            {
                Font capFont = new Font(MetricsFactory.TextFont.Name, 18f, FontStyle.Bold, GraphicsUnit.Point);
                Font smallFont = new Font(MetricsFactory.TextFont.Name, 9f, FontStyle.Regular, GraphicsUnit.Point);
                // All text starts at x 155: the title at y 37, then two 9-point lines at y 70 and
                // 85.
                graphics.DrawString(versionString, capFont, Brushes.Black, 155, 37);
                graphics.DrawString(version2, smallFont, Brushes.Black, 155, 70);
                graphics.DrawString(copyRight, smallFont, Brushes.Black, 155, 85);
            }
            return output;
        }
    }
}
