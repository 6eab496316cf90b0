/*
 * Builds a documents-list style form that shows circulation reports beneath a folder picker.
 * GetControl first creates the list from a descriptor over the form's WhReportExchangeData, then
 * builds the folder panel. The folder text box is bound to the warehouse module's export reports
 * folder setting, and each change to it asks the descriptor to refresh the list.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Application;
using System.Drawing;


namespace Fendezo.Muitine.Warehouse.Print.Circulation
{

    public class CirculationReportsListUiModelForm : UiModelForm
    {

        public CirculationReportsListUiModelForm() : base()
        {
            UiFormStyle = UiFormStyle.UiFormDocumentsListStyle;
            Text = Lang.GetString("ApyvartAtask");
            DataSource = new WhReportExchangeData();
            CloseOnEscape = true;
        }

        public WhReportExchangeData DataSource { get; }

        public override IUiControl GetControl()
        {
            IUiForm _Form = base.GetControl() as IUiForm;
            // Must run before GetFolderControl, because the folder's change handler refreshes
            // through listDescriptor, which only this call assigns.
            PrepareDocumentsListPanel();
            var _FolderControl = GetFolderControl();
            _FolderControl.UiDockStyle = UiDockStyle.Top;
            _Form.AddControl(listControl);
            _Form.AddControl(_FolderControl);
            return _Form;
        }

        private CirculationReportsUiModelListDescriptor listDescriptor;
        private IUiControl listControl = null;
        private IUiBindableControl folderControl;
        private void PrepareDocumentsListPanel()
        {
            // The descriptor is built over this form's own DataSource, so the list and the form
            // share one exchange data object.
            listDescriptor = new CirculationReportsUiModelListDescriptor(this.DataSource);
            listDescriptor.Initialize(Factory);
            listControl = listDescriptor.GetControl();
            listControl.UiDockStyle = UiDockStyle.Fill;
        }

        private IUiContainer GetFolderControl()
        {
            var label = Factory.UserInterface.TextBoxes.TitleTextBox;
            label.Text = Lang.GetString("ReportsFolder") + ":";
            label.BackColor = Color.Transparent;
            label.UiDockStyle = UiDockStyle.Left;
            label.BackColor = Color.Transparent;
            label.UiPadding = new UiPadding(2, 2, 5, 2);
            folderControl = Factory.UserInterface.FilePickers.FolderNameTextBox;
            folderControl.Width = 600;
            folderControl.UiDockStyle = UiDockStyle.Left;
            folderControl.SetBinding(MuitineApplication.Environment.WarehouseModule.ExportReportsFolder, "Value");
            folderControl.MinimumSize = new Size(200, 21);
            folderControl.MaximumSize = new Size(600, 21);
            // Keeps the control's font family and changes only its size to 10.
            folderControl.Font = new System.Drawing.Font(folderControl.Font.FontFamily, 10);
            folderControl.ValueChangedEvent += (sender) =>
            {
                // Any change to the folder value reloads the list data through the descriptor.
                PerformRefreshList();
            };
            folderControl.BackColor = Color.Transparent;
            var groupPanel = Factory.UserInterface.Containers.GradientGroupSeparator;
            groupPanel.AddControl(folderControl);
            groupPanel.AddControl(label);
            groupPanel.UiPadding = new UiPadding(5, 10, 5, 10);
            // The panel's minimum size is the picker's minimum plus the padding set above. The
            // picker's 200 plus 5+5 gives a width of 210, and its 21 plus 10+10 gives a height of
            // 41.
            groupPanel.MinimumSize = new Size(folderControl.MinimumSize.Width + 10, folderControl.MinimumSize.Height + 20);
            groupPanel.UiDockStyle = UiDockStyle.Top;
            return groupPanel;
        }

        private void PerformRefreshList()
        {
            listDescriptor.PerformRefreshData();
        }
    }
}
