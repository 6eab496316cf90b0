/*
 * Describes a grid of BDTemporaryListItem rows and the page that hosts it. The grid shows six
 * read-only columns plus an editable Naud number column, edited cell by cell. It allows selecting
 * and deleting several rows but not creating, cloning or record-level editing. The page descriptor
 * places a simple group and then the controller's ItemList.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Customs.BD.TemporaryData;
using Fendezo.Muitine.Resources;
using System;
using System.Text;

namespace Fendezo.Muitine.Customs.Bd
{
    public class PapInfoUiModelDescriptor : UiModelListDescriptor<BDTemporaryListItem>
    {
        public PapInfoUiModelDescriptor(Klevas.Core.Orm.IOrmDataRowCollection<BDTemporaryListItem> dataSource) : base(dataSource)
        {
            this.CanCloneRecord = false;
            this.CanEditRecord = false;
            this.CanCreateNewRecord = false;
            this.CanDeleteRows = true;
        }

        protected override void InitializeComponent()
        {
            
            HasTemporaryItem = false;
            EditType = ListEditType.CellEdit;
            ChooseMode = ChooseModeBehavior.Multiselect;
            this.EnableMultipleRowsSelection = true;
            this.Columns.Add(new UiListColumn(Klevas.Lang.GetString("Nr"), nameof(BDTemporaryListItem.D321), QueryFieldType.String, 50, true));
            this.Columns.Add(new UiListColumn(Klevas.Lang.GetString("Kodas"), nameof(BDTemporaryListItem.PKodas), QueryFieldType.String, 150, true));
            this.Columns.Add(new UiListColumn(Klevas.Lang.GetString("PapildomaInformacija"), nameof(BDTemporaryListItem.Prpav2Full), QueryFieldType.String, 250, true) { IsFullWidthColumn = true });
            this.Columns.Add(new UiListColumn(Klevas.Lang.GetString("Reiksme"), nameof(BDTemporaryListItem.PrPav1), QueryFieldType.String, 100, true));
            this.Columns.Add(new UiListColumn(Klevas.Lang.GetString("Vnt"), nameof(BDTemporaryListItem.MtVntFull), QueryFieldType.String, 50, true));
            this.Columns.Add(new UiListColumn(Klevas.Lang.GetString("Dokum"), nameof(BDTemporaryListItem.MZymos), QueryFieldType.String, 50, true));
            this.Columns.Add(new UiListColumn(Klevas.Lang.GetString("Naud"), nameof(BDTemporaryListItem.Naud), QueryFieldType.Numeric, 50, false) { IsEditable = true });
        }
        /// <summary>
        /// No filter, footer or header controls are supplied, so the grid is shown without them.
        /// </summary>
        protected override IUiGridHeaderControl GetGridFilterControl() { return null; }
        protected override IUiGridHeaderControl GetGridFooterControl() { return null; }
        protected override IUiGridHeaderControl GetGridHeaderControl() { return null; }
        /// <summary>
        /// Returning null gives rows no per-record controller, which matches CanEditRecord being
        /// false.
        /// </summary>
        protected override IUiModelController GetController(Klevas.Core.Orm.IOrmDataRow dataRow)
        {
            return null;
        }

    }
    public class PapInfoListUiModelDescriptor : UiModelDescriptor<PapInfoListUiModelController>
    {
        public PapInfoListUiModelDescriptor(PapInfoListUiModelController controller) : base(controller)
        {

        }
        public PapInfoListUiModelDescriptor()
        {

        }
        protected override void InitializeComponents()
        {            
            this.Add(new UiModelGroupSimple(), false);
            this.Add(controller.ItemList, false).Add(new UiModelNextLine(), false);
        }
    }
}
