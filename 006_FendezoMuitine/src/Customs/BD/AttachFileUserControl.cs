/*
 * Shows a file-type icon beside two stacked links for one D44Attachment. One link picks an image
 * or PDF and attaches it to the record. The other extracts the stored file into the work directory
 * and opens it in an external program. ConfigureControl builds the controls and then calls
 * RefreshControls, which hides the icon and the view link until a file is attached and moves the
 * links beside the icon once it shows. After a successful attach the FileAttached event lets the
 * owner refresh its own controls, and the exit handler deletes the extracted copy when the viewer
 * process ends.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Customs.BD.Goods.D44;
using System;
using System.IO;
using System.Drawing;
using System.Diagnostics;
using System.Threading.Tasks;
using Fendezo.Klevas;

namespace Fendezo.Muitine.Customs.Bd
{
    public class AttachFileUserControl : UiModelUserControl
    {
        private IUiContainer mainContainer;
        private IUiPictureControl fileTypePicture;
        D44Attachment dataSource;

        public event Action FileAttached;

        IUiControl attachTemplateLink;
        IUiContainer linksContainer;
        IUiControl editTemplateLink;


        Process process = null;
        /// <summary>
        /// Path of the extracted copy, set by each OnViewFile call and read by OnViewFileExit, so
        /// the exit handler deletes the path from the most recent call.
        /// </summary>
        string currenViewFile = null;

       
        public AttachFileUserControl(D44Attachment dataSource)
        {
            this.dataSource = dataSource;
        }

        protected override IUiControl CreateControl() => Factory.UserInterface.Containers.Panel;

        protected override void ConfigureControl()
        {
            mainContainer = Control as IUiContainer;
            fileTypePicture = Factory.UserInterface.Pictures.PictureBox;
            fileTypePicture.Image = dataSource.GetMimeTypeImage();
            fileTypePicture.UiAnchorStyle = UiAnchorStyle.Bottom | UiAnchorStyle.Top | UiAnchorStyle.Left;
            fileTypePicture.AutoSize = false;
            fileTypePicture.Size = new Size(16, 16);
            fileTypePicture.Location = new Point(0, 0);


            linksContainer = Factory.UserInterface.Containers.Panel;

            attachTemplateLink = Factory.UserInterface.Buttons.Link;
            attachTemplateLink.Text = LangSys.GetString("AHREF_PRISKIRTI");
            attachTemplateLink.Click += OnAttachTemplate;
            attachTemplateLink.UiDockStyle = UiDockStyle.Top;

            editTemplateLink = Factory.UserInterface.Buttons.Link;
            editTemplateLink.Text = LangSys.GetString("TRD_CMD_CRMEIGA_EDIT_TOOL");
            editTemplateLink.Click += OnViewFile;
            editTemplateLink.UiDockStyle = UiDockStyle.Top;

            linksContainer.AddControl(attachTemplateLink);
            linksContainer.AddControl(editTemplateLink);
            linksContainer.AutoSize = false;
            // The links panel is two links tall, so both links docked to the top fit in it.
            linksContainer.Size = new Size(150, attachTemplateLink.Height + editTemplateLink.Height);
            linksContainer.UiAnchorStyle = UiAnchorStyle.Bottom | UiAnchorStyle.Top | UiAnchorStyle.Left;

            mainContainer.AutoSize = false;
            // The panel is 2 pixels taller than the 16x16 icon, or as tall as the links panel if that is taller.
            mainContainer.Size = new Size(linksContainer.Width, Math.Max(fileTypePicture.Height + 2, linksContainer.Height));
            // The minimum size stays at this first computed size, while RefreshControls below may
            // still change Size.
            mainContainer.MinimumSize = mainContainer.Size;
            mainContainer.AddControl(linksContainer);
            mainContainer.AddControl(fileTypePicture);
            // Runs last because it reads the picture, both links and the links panel created
            // above.
            RefreshControls();
        }
        public void OnAttachTemplate(object sender, EventArgs e)
        {
            string fileName = Factory.UserInterface.FilePickers.ShowFileNameDialog(filter: @"Image/Pdf|*.bmp;*.gif;*.png;*.jpg;*.pdf");
            // A cancelled dialog gives no existing file (File.Exists is false for null or empty
            // names), so nothing is attached and the event is not raised.
            if (!File.Exists(fileName))
                return;

            this.dataSource.AttachTemplate(fileName);
            // Refresh comes before the event so the icon and view link are already shown when
            // subscribers react.
            RefreshControls();
            FileAttached?.Invoke();
        }

        public async void OnViewFile(object sender, EventArgs e)
        {
            // The stored name keeps its base but takes the extension of its MIME type, e.g.
            // "invoice.dat" with a type whose extension is ".pdf" becomes "invoice.pdf" in the
            // work directory.
            currenViewFile = Path.Combine(FendezoApplication.EnvironmentCore.WorkDirectory, Path.ChangeExtension(dataSource.FileName.Value, dataSource.GetMimeTypeExtension()));

            dataSource.ExtractTemplate(currenViewFile);

            process = new Process();
            process.StartInfo.FileName = currenViewFile;
            process.StartInfo.WorkingDirectory = Path.GetDirectoryName(currenViewFile);
            // Without this the process never raises Exited and the extracted copy is never
            // deleted.
            process.EnableRaisingEvents = true;
            process.Exited += OnViewFileExit;
            try
            {
                process.Start();
            }
            // Mono's shell finds no program for a file: the desktop's opener shows it (it ends at
            // once, so the copy is left for the viewer rather than deleted on its exit).
            catch (System.ComponentModel.Win32Exception)
            {
                Klevas.Core.Application.UiSystem.OpenAddress(currenViewFile);
            }
            await Task.CompletedTask;

        }


        private async void OnViewFileExit(object sender, EventArgs e)
        {
            try
            {
                // Exceptions from deleting, for example while the file is still in use, are
                // swallowed so the handler does not throw.
                if (File.Exists(currenViewFile))
                    File.Delete(currenViewFile);
                await Task.CompletedTask;
            }
            catch { }
        }

        private void RefreshControls()
        {
            if (dataSource.IsFileAttached)
            {
                fileTypePicture.Image = dataSource.GetMimeTypeImage();
                fileTypePicture.Visible = true;
                editTemplateLink.Visible = true;

                // With the icon visible, the links start 5 pixels to the right of it and are
                // centred vertically on it. The vertical offset is 16/2 minus the links panel
                // height divided by 2, but never less than 0.
                linksContainer.Location = new Point(fileTypePicture.Width + 5, Math.Max(0, fileTypePicture.Height / 2 - linksContainer.Height / 2));
            }
            else
            {
                fileTypePicture.Visible = false;
                editTemplateLink.Visible = false;
                // Without the icon the links sit at the left edge; e.g. with two links of 17
                // pixels the panel is 34 high, and 16/2 - 34/2 = -9 is clamped to 0.
                linksContainer.Location = new Point(0, Math.Max(0, fileTypePicture.Height / 2 - linksContainer.Height / 2));
            }
            // Width reaches the right edge of the links panel: 16 + 5 + 150 = 171 with the icon,
            // 150 without it.
            mainContainer.Size = new Size(linksContainer.Right, Math.Max(fileTypePicture.Height + 2, linksContainer.Height));
        }


    }
}
