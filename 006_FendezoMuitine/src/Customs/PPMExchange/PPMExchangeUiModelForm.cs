/*
 * Builds a popup window with the exchange document list filling it and a folder bar docked on top.
 * The list comes from a list descriptor built over the form's own PPMExchangeData. The folder
 * picker is bound to that data's Folder, so editing the path writes the export folder setting and
 * then refreshes the list.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Application;
using System.Drawing;

namespace Fendezo.Muitine.Customs.PPMExchange
{
    public class PPMExchangeUiModelForm : UiModelForm
    {
        /// <summary>
        /// Both stay unset until GetControl runs, so PerformRefreshList relies on the form having
        /// been built first.
        /// </summary>
        private IUiControl listControl = null;
        private PPMExchangeUiModelListDescriptor listDescriptor;

        public PPMExchangeUiModelForm()
        {
            UiFormStyle = UiFormStyle.PopupWindow;
            Text = Lang.GetString("ImportExportPPM");
            DataSource = new PPMExchangeData();
            CloseOnEscape = true;
        }

        public PPMExchangeData DataSource { get; }

        IUiBindableControl pincontrol;

        /// <summary>
        /// The list panel is prepared before the folder bar, so listDescriptor already exists when
        /// a folder change triggers a refresh.
        /// </summary>
        public override IUiControl GetControl()
        {

            var uiForm = (base.GetControl() as IUiForm);
            PrepareDocumentsListPanel();
            IUiContainer folderControl = GetFolderControl();
            var separator = Factory.UserInterface.Containers.GradientGroupSeparator;
            folderControl.UiDockStyle = UiDockStyle.Top;
            uiForm.AddControl(listControl);
            uiForm.AddControl(folderControl);
            return uiForm; ;
        }

        private void PrepareDocumentsListPanel()
        {
            listDescriptor = new PPMExchangeUiModelListDescriptor(DataSource);
            listDescriptor.Initialize(Factory);
            listControl = listDescriptor.GetControl();
            listControl.UiDockStyle = UiDockStyle.Fill;

        }

        private IUiContainer GetFolderControl()
        {
            IUiControl titleLabel = Factory.UserInterface.TextBoxes.TitleTextBox;
            titleLabel.Text = Lang.GetString("PMFKatalogas") + ":";
            titleLabel.BackColor = Color.Transparent;
            titleLabel.UiDockStyle = UiDockStyle.Left;

            titleLabel.BackColor = Color.Transparent;
            titleLabel.UiPadding = new UiPadding(2, 2, 5, 2);
            pincontrol = Factory.UserInterface.FilePickers.FolderNameTextBox;
            pincontrol.Width = 600;
            pincontrol.UiDockStyle = UiDockStyle.Left;
            // Binding by name to Folder ties the picker to the customs module setting, not to a
            // field of this form.
            pincontrol.SetBinding(DataSource, nameof(PPMExchangeData.Folder));
            pincontrol.MinimumSize = new Size(200, 21);
            pincontrol.MaximumSize = new Size(600, 21);
            pincontrol.Font = new Font(pincontrol.Font.FontFamily, 10f);
            pincontrol.ValueChangedEvent += sender => PerformRefreshList();
            pincontrol.BackColor = Color.Transparent;
            IUiContainer folderControl = Factory.UserInterface.Containers.GradientGroupSeparator;
            folderControl.AddControl(pincontrol);
            folderControl.AddControl(titleLabel);
            folderControl.UiPadding = new UiPadding(5,10,5,10);
            // Leaves room around the picker: with the picker's 200 by 21 minimum, the bar's
            // minimum becomes 210 by 41.
            folderControl.MinimumSize = new Size(pincontrol.MinimumSize.Width + 10, pincontrol.MinimumSize.Height + 20);
            return folderControl;
        }

        /// <summary>
        /// Reloads the list through its descriptor after the folder changes.
        /// </summary>
        private void PerformRefreshList() => listDescriptor.PerformRefreshData();
    }

}
