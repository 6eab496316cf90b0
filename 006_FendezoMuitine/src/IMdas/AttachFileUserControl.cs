/*
 * Shows one attachment as a row with a file-type icon and two links: one picks an image or PDF
 * from disk and stores it in the AttachmentGroup, the other writes the stored file to the work
 * directory and opens it in an outside viewer. The constructor only keeps the data source;
 * ConfigureControl builds the children and then calls RefreshControls, which shows or hides the
 * icon and view link and resizes the row. After a real attach the row refreshes and raises
 * FileAttached so owners can update their bindings. The extracted copy's path is kept in a field
 * so the viewer process's Exited handler can delete it.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.IMdas.Hx;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace Fendezo.Muitine.IMdas
{
	public class AttachFileUserControl : UiModelUserControl
	{
        public AttachFileUserControl(AttachmentGroup dataSource)
        {
            this.dataSource = dataSource;
        }

        private IUiContainer mainContainer;

		private IUiPictureControl fileTypePicture;

		private AttachmentGroup dataSource;

		private IUiControl attachTemplateLink;
		private IUiContainer linksContainer;
        private IUiControl editTemplateLink;

        protected override IUiControl CreateControl()
		{
			return Factory.UserInterface.Containers.Panel;
		}

		/// <summary>
		/// Raised only after a file was attached and the row refreshed; a cancelled dialog or a
		/// path that does not exist raises nothing.
		/// </summary>
		public event Action FileAttached;

		protected override void ConfigureControl()
		{
			mainContainer = (IUiContainer) Control;

			fileTypePicture = Factory.UserInterface.Pictures.PictureBox;
			// Set before the first layout; RefreshControls sets it again once a file is attached,
			// since the type may change.
			fileTypePicture.Image = dataSource.GetMimeTypeImage();
            fileTypePicture.UiAnchorStyle = UiAnchorStyle.Left | UiAnchorStyle.Top | UiAnchorStyle.Bottom;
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
			// The links panel is two links high, so both links docked to the top fit in it.
			linksContainer.Size = new Size(150, attachTemplateLink.Height + editTemplateLink.Height);
			linksContainer.UiAnchorStyle = UiAnchorStyle.Left | UiAnchorStyle.Top | UiAnchorStyle.Bottom;

			mainContainer.AutoSize = false;
			// Height is the icon height plus 2, or the links panel's if that is taller; the minimum
			// size keeps the row from shrinking below that.
			mainContainer.Size = new Size(linksContainer.Width, Math.Max(fileTypePicture.Height + 2, linksContainer.Height));
			mainContainer.MinimumSize = mainContainer.Size;

			mainContainer.AddControl(linksContainer);
			// Both children are placed by absolute Location; the icon sits at the origin and
			// RefreshControls moves the links panel beside it.
			mainContainer.AddControl(fileTypePicture);

			RefreshControls();
        }

		public void OnAttachTemplate(object sender, EventArgs e)
		{
			// The filter limits the dialog to bmp, gif, png, jpg and pdf files.
			var fileName = Factory.UserInterface.FilePickers.ShowFileNameDialog(filter:"Image/Pdf|*.bmp;*.gif;*.png;*.jpg;*.pdf");

			
			// File.Exists is false for a null or empty path, so cancelling the dialog returns here
			// with the attachment and row unchanged.
			if (!File.Exists(fileName))
				return;

			dataSource.AttachTemplate(fileName);	
			RefreshControls();
			FileAttached?.Invoke();
		}

		private Process process = null;
		private string currenViewFile = null;
		public async void OnViewFile(object sender, EventArgs e)
		{
            // The stored name gets the MIME type's extension, e.g. name "scan" and extension "pdf"
            // give "scan.pdf" in the work directory; each call overwrites the field, so the Exited
            // handler deletes the path set last.
            currenViewFile = Path.Combine(FendezoApplication.EnvironmentCore.WorkDirectory, Path.ChangeExtension(dataSource.name, dataSource.GetMimeTypeExtension()));
			
			dataSource.ExtractTemplate(currenViewFile);
            

            process = new Process();
			// The document's own path is started, not a program, so the system's file association
			// picks the viewer.
			process.StartInfo.FileName = currenViewFile;
			process.StartInfo.WorkingDirectory = Path.GetDirectoryName(currenViewFile);
                        
            // Without this the Exited event is not raised and the extracted copy is not deleted.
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

		/// <summary>
		/// Deletes the extracted copy once the viewer ends; any exception from the check or delete
		/// is caught and ignored, so a file still in use stays in place.
		/// </summary>
		private async void OnViewFileExit(object sender, EventArgs e)
		{
			try
			{
				if (File.Exists(currenViewFile))
					File.Delete(currenViewFile);
				await Task.CompletedTask;
			}
			catch (Exception ex)
			{
				
			}

		}

		private void RefreshControls()
		{
			if (dataSource.IsFileAttached)
			{
				fileTypePicture.Image = dataSource.GetMimeTypeImage();
				fileTypePicture.Visible = true;
				editTemplateLink.Visible = true;

				// With a file, the links start 5 px right of the icon and are centred on its
				// height, clamped at 0: a 16 px icon and a 40 px links panel give 8 - 20 = -12, so
				// y is 0.
				linksContainer.Location = new Point(fileTypePicture.Width + 5, Math.Max(0, fileTypePicture.Height /2 - linksContainer.Height/2));
			}
			else
			{
				fileTypePicture.Visible = false;
                editTemplateLink.Visible = false;

                // With no file the hidden icon takes no room, so the links start at x = 0.
                linksContainer.Location = new Point(0, Math.Max(0, fileTypePicture.Height / 2 - linksContainer.Height / 2));
            }

			// Width follows the links panel's right edge: a 16 px icon puts the 150 px panel at x
			// = 21, giving a 171 px row, or 150 px with no file.
			mainContainer.Size = new Size(linksContainer.Right, Math.Max(fileTypePicture.Height + 2, linksContainer.Height));


		}

    }

}
