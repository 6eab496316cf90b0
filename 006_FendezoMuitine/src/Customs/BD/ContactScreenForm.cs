/*
 * Builds a fixed 430 by 230 plain form that closes on Escape. Its background is a logo bitmap with
 * the version, serial number, licence expiry, classifier version and contact text drawn onto it.
 * GetControl places three transparent links over that image: one opens a support mail form in a
 * dialog, one opens a web address in the default handler, and one closes the form. The factory
 * given to the constructor builds those links, so it must be set before GetControl runs.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Support;
using System;
using System.Drawing;
using System.Text;
using Fendezo.Framework.Core.Application;

namespace Fendezo.Muitine.Customs.Bd
{
    public class ContactScreenForm : UiModelForm
    {
        Factory factory;
        public ContactScreenForm(Factory factory) :
            base()
        {
            UiFormStyle = UiFormStyle.Plain;
            this.factory = factory;
            CloseOnEscape = true;
        }

        protected override void InitializeComponent()
        {
            base.InitializeComponent();
        }

        public Image GetLogoImage()
        {
            var muitineEnvironment = MuitineApplication.Environment as MuitineEnvironment;
            var versionText = $"Muitinė v{muitineEnvironment.Version.ToString(3)}";
            var avildosKontaktaiTitle = Klevas.Lang.GetString("AvildosKontaktai") + " " + Klevas.Lang.GetString("AtstovaiAvildos") + " ";
            // The year is read from the local clock each time the image is built.
            var copyrightText = "© UAB \"Fendezo\" " + DateTime.Now.Year.ToString();

            var image = Fendezo.Framework.Resources.BitmapResources.FendezoLogo;
            // The text is drawn straight onto the bitmap the resource property returns, which then
            // becomes the form background.
            using (var g = Graphics.FromImage(image))
            {
                var fontTitle = new Font(MetricsFactory.TextFont.Name, 18, FontStyle.Bold, GraphicsUnit.Point);
                var fontSmall = new Font(MetricsFactory.TextFont.Name, 9, FontStyle.Regular, GraphicsUnit.Point);
                var fontSmallBold = new Font(MetricsFactory.TextFont.Name, 9, FontStyle.Bold, GraphicsUnit.Point);


                // All lines start at x 153 except the contacts title, which is indented to 163 to
                // line up with the e-mail and web links placed at the same x further down.
                g.DrawString(versionText, fontTitle, Brushes.Black, 153, 17);
                g.DrawString("Serijinis numeris: " + muitineEnvironment.ApplicationId, fontSmall, Brushes.Black, 153, 42);
                g.DrawString("Naudojimo pabaiga: " + muitineEnvironment.LicenceManager.ExpirationDate.ToShortDateString(), fontSmallBold, Brushes.Black, 153, 57);
                g.DrawString("Klasifikatoriai: " + muitineEnvironment.ClassificationVersion, fontSmall, Brushes.Black, 153, 72);
                g.DrawString("Kontaktai:", fontSmall, Brushes.Black, 153, 90);
                g.DrawString(avildosKontaktaiTitle, fontSmall, Brushes.Black, 163, 110);
                g.DrawString(copyrightText, fontSmall, Brushes.Black, 153, 200);
            }


            return image;
        }

        public override IUiControl GetControl()
        {
            var mainContainer = base.GetControl() as IUiForm;
            mainContainer.IsSaveLocationMode = false;
            mainContainer.AutoAdjustDimensions = false;
            mainContainer.AutoSize = false;
            mainContainer.Size = new Size(430, 230);

            mainContainer.BackgroundImage = GetLogoImage();


            var emailLink = GetLink("info@fendezo.example", new Point(163, 155), RunMailForm);
            var webSiteLink = GetLink("www.fendezo.example", new Point(163, 175), RunWebPortal);



            // The web link's height stands in for this link's own height; e.g. on a 430 by 230
            // form with 20 pixel links, the close link sits at (370, 205).
            var btnClose = GetLink("Uždaryti ", new Point(mainContainer.Width - 60, mainContainer.Height - webSiteLink.Height - 5), OnCancelClick);

            mainContainer.AddControl(btnClose);

            mainContainer.AddControl(emailLink);
            mainContainer.AddControl(webSiteLink);


            return mainContainer;
        }

        private IUiControl GetLink(string caption, Point location, EventHandler eventHandler)
        {
            var btn = factory.UserInterface.Buttons.Link;
            // A transparent background lets the drawn logo image show behind the link text.
            btn.BackColor = Color.Transparent;
            btn.Text = caption;
            btn.Click += eventHandler;
            btn.Location = location;
            return btn;
        }

        private void RunWebPortal(object sender, EventArgs e)
        {
            RunDefaultBrowser("https://www.fendezo.example");
        }

        private void RunDefaultBrowser(string uri)
        {
            try
            {
                Fendezo.Klevas.Core.Application.UiSystem.OpenAddress(uri);
            }
            catch (System.ComponentModel.Win32Exception noBrowser)
            {
                // Only a Win32 error with exactly this code is shown to the user; any other Win32
                // error is ignored, while every non-Win32 exception is shown.
                if (noBrowser.ErrorCode == -2147467259)
                    UiExceptionBox.Show(noBrowser);
            }
            catch (Exception other)
            {
                UiExceptionBox.Show(other);
            }
        }

        private void RunMailForm(object sender, EventArgs e)
        {
            // The message object is created before the dialog and handed to the support form
            // inside the factory delegate.
            var message = new SupportMailMessage();

            UiSystem.ShowDialog(() => 
            {
                var supportForm = new SupportMailMessageUiModelForm(null);
                // The form is built with a null constructor argument and gets the application-wide
                // factory here, not the one this form holds.
                supportForm.Initialize(UiSystem.Instance.Factory, message);
                var mainContainer = (supportForm.GetControl() as IUiForm);

                return mainContainer;

            });
        }
    }
}
