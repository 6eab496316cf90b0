/*
 * Shows a document window where the user picks one tax calculation alternative from a
 * MuitasTaxesFormData passed in through DataSourceEventArgs. The list descriptor fills the form,
 * and a scrollable panel above it shows the restrictions. The same event args object reports the
 * outcome to the caller: a pick stores the chosen row as ActiveRow, clears Cancel and accepts the
 * form, while Cancel sets it to true. Print fills a Word template from the reports directory into
 * the temporary files folder and hands generation to TemporaryFilesOpener.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

using Fendezo.Framework.Core.Application;
using Fendezo.Framework.Core.Reports;
using Fendezo.Framework.Core.Reports.Office;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Application;

namespace Fendezo.Muitine.Customs.BD.Taxes {
        public class TaxesDataPickerUiModelForm : UiModelForm {
                private MuitasTaxesFormData dataSource;
                private TaxesDataPickerUiModelListDescriptor taxesList;
                private DataSourceEventArgs eventArgs = null;

                public TaxesDataPickerUiModelForm(DataSourceEventArgs eventArgs = null) {
                        UiFormStyle = UiFormStyle.MdiChild | UiFormStyle.Document | UiFormStyle.Resizeable;
                        CloseOnEscape = true;
                        Text = Lang.GetString("MuitoSkaiciavimas");
                        this.eventArgs = eventArgs;
                        // The args must carry a MuitasTaxesFormData, or the data source is null;
                        // the args object is kept so OnCancelClick and OnRecordPick can report the
                        // result through it.
                        dataSource = eventArgs.DataSource as MuitasTaxesFormData;
                }

		/// <summary>
		/// Конструктор компонентов и диалога.
		/// </summary>
		public override IUiControl GetControl() {
			var form = base.GetControl() as IUiForm;
			form.BackColor = Color.White;

			// ----- Создание таблицы
			taxesList = new TaxesDataPickerUiModelListDescriptor(dataSource);
			// The descriptor needs the factory before GetControl builds its list.
			taxesList.Initialize(Factory);

			var list = taxesList.GetControl();
			list.UiDockStyle = UiDockStyle.Fill;
			// The subscription is made after the list control exists; picks, including those
			// triggered from the details dialog, arrive here.
			taxesList.Control.Pick += OnRecordPick;

                        var panel = Factory.UserInterface.Containers.Panel;
			panel.UiBorderStyle = UiBorderStyle.Etched;
			panel.AutoSize = true;
			panel.AutoScroll = true;
			panel.UiDockStyle = UiDockStyle.Top;
			// Capping the panel at 200 pixels high, with AutoScroll on, keeps long restriction
			// text from crowding out the list.
			panel.MaximumSize = new Size(form.MaximumSize.Width, 200);
			panel.UiMargin = new UiPadding(2);

			var label = Factory.UserInterface.TextBoxes.MultilineLabel;
			panel.AddControl(label);

			label.Text = dataSource.Restrictions.ToTitle(addBold: true);
			label.UiDockStyle = UiDockStyle.Top;

			form.AddControl(list);
			form.AddControl(panel);

			form.Size = new Size(750, 430);

			form.IsSaveLocationMode = false;

			return form;
		}

		public override void Print() {
			string template = "Mokesčiai.docx";
			string pathToTemplate = Path.Combine(MuitineApplication.Environment.SystemReportsDirectory, template);

			// Without the template file, Print does nothing and shows no message.
			if(!File.Exists(pathToTemplate)) return;

			var dataRoot = new DataRootReportTemplate(dataSource);

			// GetExtension includes the dot, so "Mokesčiai.docx" becomes "Mokesčiai .docx", with a
			// space before the extension.
			string fileName = $"{Path.GetFileNameWithoutExtension(pathToTemplate)} {Path.GetExtension(pathToTemplate)}";
			string pathToOutput = Path.Combine(
				TemporaryFilesOpener.TmpFilesPath,
				fileName);

			// Generation is wrapped in an action so TemporaryFilesOpener decides when to run it
			// for the named output file.
			Action action = () => {
				DocumentGenerator.Generate(dataRoot, pathToTemplate, pathToOutput);
			};

			var task = new TemporaryFilesOpener(MuitineApplication.Environment, fileName, action);
			task.Run();
		}

		public override void OnFormShown() {
			base.OnFormShown();

			// The list gets the shown notification after the base form has handled it.
			taxesList.OnFormShown();
		}

		public override void OnCancelClick(object sender, EventArgs e) {
                        // Marks the shared args so the caller sees that nothing was chosen.
                        if (eventArgs != null) eventArgs.Cancel = true;

 			base.OnCancelClick(sender, e);
		}

		public void OnRecordPick(object sender, PickEventArgs args) {
			dataSource.ActiveRow = args.SelectedRow as MuitasTaxesFormItem;
			// Clearing Cancel tells the caller that ActiveRow holds a real choice before the form
			// accepts and closes.
			eventArgs.Cancel = false;

			OnAcceptClick(this, new EventArgs());
		}

		#region Toolbar controls
		/// <summary>
		/// MakeTransparent changes the bitmap that is passed in, and both the 24 and 16 pixel
		/// thumbnails are taken after white has been made transparent.
		/// </summary>
		private IUiRibbonButton GetButton(Bitmap bitmap, string caption, string tooltip, Action action = null) {
			var button = Factory.UserInterface.Toolbars.RibbonButton;
			button.UiMinSizeMode = UiRibbonElementSizeMode.Labeled;
			button.UiMaxSizeMode = UiRibbonElementSizeMode.Labeled;

			if(bitmap != null) {
				bitmap.MakeTransparent(Color.White);
				button.Image = bitmap.GetThumbnailImage(24, 24, null, IntPtr.Zero);
				button.SmallImage = bitmap.GetThumbnailImage(16, 16, null, IntPtr.Zero);
			}

			if(action != null) button.Click += (sender, e) => action.Invoke();

			button.ToolTipText = tooltip;
			button.Text = caption;

			return button;
		}

		/// <summary>
		/// Конструктор панели инструментов
		/// </summary>
		private IUiRibbon GetToolbar() {
			var ribbon = Factory.UserInterface.Toolbars.Ribbon;

			// Any exception while the tab and panel are built is shown in a box, and the partly
			// built ribbon is still returned.
			try {
				ribbon.Size = new Size(500, 75);
				ribbon.UiDockStyle = UiDockStyle.Top;
				ribbon.CaptionBarVisible = false;

				IUiRibbonTab tab = Factory.UserInterface.Toolbars.RibbonTab;
				tab.Text = Lang.GetString("Tab");
				ribbon.UiTabs.Add(tab);

				IUiRibbonPanel panel = Factory.UserInterface.Toolbars.RibbonPanel;
				panel.Text = Lang.GetString("Hierarchija");
				tab.UiPanels.Add(panel);
			}
			catch(Exception ex) {
				UiExceptionBox.Show(ex, null);
			}

			return ribbon;
		}
		#endregion
	}
}
