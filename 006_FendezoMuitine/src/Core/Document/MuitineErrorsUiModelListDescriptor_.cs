/*
 * Shows a document's logic-validation errors as a grouped, single-column list. When the error
 * count is zero, it swaps the list for a centred "no errors" notice. GetControl builds both
 * panels, and after every list update RefreshControls makes one of them visible. Activating a row
 * raises FocusErrorRequest with its BdErrorItem so the host can move focus to that error.
 * RequestPrint copies the current groups into MuitineErrorRecord and MuitineErrorGroup objects,
 * which feed a Word report template written under the temporary files path.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.Module;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

namespace Fendezo.Muitine.Core.Document
{
    public class MuitineErrorsUiModelListDescriptor : UiModelListDescriptor<BdErrorItem>
    {
        //in memory list
        private MuitineDocumentErrorGroupsList errorsList = null;
        /// <summary>
        /// Raised from EditData with the activated row's error; nothing is raised while no handler
        /// is attached.
        /// </summary>
        public event Action<BdErrorItem> FocusErrorRequest;
        /// <summary>
        /// Both controls are set only in GetControl and stay null until then, which is what
        /// RefreshControls checks before touching them.
        /// </summary>
        private IUiControl listControl = null;
        private IUiContainer noErrorsControl = null;

        public MuitineErrorsUiModelListDescriptor(MuitineDocumentErrorGroupsList dataSource) : base(dataSource)
        {
            // The same list is also passed to the base as its DataSource; this typed reference
            // lets RefreshControls read ErrorCount without a cast.
            this.errorsList = dataSource;
        }

        /// <summary>
        /// Always true, so the grid shows its rows under their group headings.
        /// </summary>
        public override bool HasGroups
        {
            get { return true; }
        }

        /// <summary>
        /// No temporary new-entry row is shown, and the only column is the error Message,
        /// word-wrapped and stretched to the full grid width.
        /// </summary>
        protected override void InitializeComponent()
        {
            
            base.HasTemporaryItem = false;
            // A row's double-click (its view) reaches EditData, which asks to focus the row's box.
            CanViewRecord = true;

            Columns.Add(new UiListColumn(Lang.GetString("LogineKontrole"), "Message") { WordWrap = true, IsFullWidthColumn = true });
        }

        /// <summary>
        /// The header, filter and footer overrides all return null, so the grid is drawn with rows
        /// only.
        /// </summary>
        protected override IUiGridHeaderControl GetGridHeaderControl()
        {
            return null;
        }

        /// <summary>
        /// Builds one filling panel that holds the list and the no-errors panel on top of each
        /// other; which of the two is visible is decided later by RefreshControls, not here.
        /// </summary>
        public override IUiControl GetControl()
        {
            IUiContainer res = Factory.UserInterface.Containers.Panel;

            noErrorsControl = Factory.UserInterface.Containers.Panel;
            var noErrorsTextBox = Factory.UserInterface.TextBoxes.TitleTextBox;
            noErrorsTextBox.ForeColor = Color.Firebrick;
            noErrorsTextBox.Font = new Font(noErrorsTextBox.Font, FontStyle.Bold);
            noErrorsTextBox.Text = Lang.GetString("LoginiuKlaiduNera");
            noErrorsControl.AddControl(noErrorsTextBox);
            noErrorsControl.UiDockStyle = UiDockStyle.Fill;
            // Recentres the notice on every resize: for a 400×200 panel and a 100×20 text box, the
            // box is placed at (150, 90).
            noErrorsControl.SizeChanged += (sender, e) => noErrorsTextBox.Location = new Point((noErrorsControl.Width / 2) - (noErrorsTextBox.Width / 2), (noErrorsControl.Height / 2) - (noErrorsTextBox.Height / 2));

            
            // The base list control is kept in a field so that RefreshControls can hide it while
            // there are no errors.
            listControl = base.GetControl();
            listControl.UiDockStyle = UiDockStyle.Fill;
            res.AddControl(listControl);
            res.AddControl(noErrorsControl);

            res.UiDockStyle = UiDockStyle.Fill;

            return res;
        }

        protected override void AfterListViewUpdate()
        {
            base.AfterListViewUpdate();
            // Runs after every list update so the visible panel follows the current error count;
            // for example, clearing the last error hides the list and shows the notice.
            RefreshControls();
        }

        private void RefreshControls()
        {
            // Skips the toggle when an update arrives before GetControl has built the panels.
            if ((noErrorsControl == null) || (listControl == null)) return;
            //jeigu yra bent viena klaida rodom klaidu lista, priesingu atveju rodome ne klaidu fona
            if (errorsList.ErrorCount > 0)
            {
                noErrorsControl.Visible = false;
                listControl.Visible = true;
            }
            else
            {
                noErrorsControl.Visible = true;
                listControl.Visible = false;
            }
        }

        public void RequestPrint(Object sender, EventArgs e)
        {

            // Snapshots the current groups into report objects, and the report template reads
            // these objects rather than the grid.
            var record = new MuitineErrorRecord(base.DataSource as MuitineDocumentErrorGroupsList);

            var template = new Fendezo.Framework.Core.Reports.DataRootReportTemplate(record);
            // Colons of the time and slashes of the date are replaced because they are not
            // allowed in file names.
            string fileName = string.Format("Logines klaidos {0}.docx", DateTime.Now.ToUniversalTime()).Replace(':', '_').Replace('/', '_');

            // The report is generated from the LogicValidateErrors.docx template in the system
            // reports directory into the timestamped file name under the temporary files path;
            // this work is wrapped in an Action and handed to TemporaryFilesOpener with the same
            // file name.
            var generateReport = new Action(() => Fendezo.Framework.Core.Reports.Office.DocumentGenerator.Generate(("word"), template, Path.Combine(MuitineApplication.Environment.SystemReportsDirectory, "LogicValidateErrors.docx"), Path.Combine(Fendezo.Framework.Core.Application.TemporaryFilesOpener.TmpFilesPath, fileName)));


            Fendezo.Framework.Core.Application.TemporaryFilesOpener t = new Fendezo.Framework.Core.Application.TemporaryFilesOpener(MuitineApplication.Environment, fileName, generateReport);
            t.Run();
        }

        protected override IUiGridHeaderControl GetGridFilterControl()
        {
            return (null);
        }

        protected override IUiGridHeaderControl GetGridFooterControl()
        {
            return (null);
        }

        protected override void DeleteData(UiGridEditOperationType uiGridEditOperationType, object data, Rectangle rectangle, bool showDeleteWarning = true)
        {
            //not supported yet
        }

        protected override void EditData(UiGridEditOperationType uiGridEditOperationType, object data, UiGridEditEventArgs e)
        {
            // Resolves the row behind the grid operation; anything that is not a BdErrorItem is
            // ignored.
            BdErrorItem error = (GetOrmEntityRow(uiGridEditOperationType, data) as BdErrorItem);
            if (error == null) return;

            if (FocusErrorRequest != null) FocusErrorRequest(error);
        }

        protected override CellFormat GetRowFormat(object item)
        {
            var format = base.GetRowFormat(item);
            // Non-error items and unmarked errors keep the base format; marked errors get a new
            // format that changes only the middle colour and keeps the base font and fore colour.
            if (!(item is BdErrorItem) || !((item as BdErrorItem).Marked)) return format;
            return new CellFormat(format.Font, Color.FromArgb(255, 228, 225), format.ForeColor);

        }

        protected override void OnRefreshData(object sender, EventArgs e)
        {
            base.OnRefreshData(sender, e);
            base.OnRefreshData(sender, e);
        }

        protected override void CopyValueToClipboard()
        {
            // The base copy runs first, then the selected error's full Message is written to the
            // clipboard, but only when a column is selected and the message is non-empty.
            base.CopyValueToClipboard();

            IUiListColumn column = GridContents.SelectedColumn;
            if (column == null) return;

            BdErrorItem select = (GridContents.SelectedRow.Data as BdErrorItem);
            if (select == null) return;

            if (string.IsNullOrEmpty(select.Message)) return;
            Factory.Functions.SetClipboardText(select.Message);
        }
    }

    /// <summary>
    /// Data root for the printed report: one MuitineErrorGroup for each group of the errors list,
    /// in the list's order.
    /// </summary>
    public class MuitineErrorRecord : OrmEntityRow
    {
        public List<MuitineErrorGroup> Groups { get; private set; } = new List<MuitineErrorGroup>();
        public MuitineErrorRecord()
        {
            
        }

        public MuitineErrorRecord(MuitineDocumentErrorGroupsList errorsGroupsList):this()
        {
            foreach(var g in errorsGroupsList)
                Groups.Add(new MuitineErrorGroup(g));
        }
    }

    public class MuitineErrorGroup : OrmEntityRow
    {
        public string Description { get; private set; } = "";
        public List<BdErrorItem> Errors { get; private set; } = new List<BdErrorItem>();

        public MuitineErrorGroup()
        {

        }
        /// <summary>
        /// Copies every error of one grid group; Description is taken from the group inside the
        /// loop, so a group with no errors keeps an empty Description.
        /// </summary>
        public MuitineErrorGroup(IUiGridGroupDescriptor group):this()
        {
            foreach (BdErrorItem e in group)
            {
                this.Description = group.Description;
                this.Errors.Add(e);
            }
        }
    }
}
