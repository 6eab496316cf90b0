/*
 * Defines the packaging grid of a document group. Its two columns are sequence number and number
 * of packages, the latter an integer column. Each row is edited by a PackagingUiModelController in
 * edit mode. Rows the grid adds start as an empty PackagingGroup.
 */
using Fendezo.Klevas;
using Fendezo.Muitine.Core.Document;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.IMdas.Hx;

namespace Fendezo.Muitine.IMdas.List
{
    public class PackagingUiModelListDescriptor : HxDocumentListUiModelDescriptor<PackagingGroup>
    {
        private DocumentGroup document;

        public PackagingUiModelListDescriptor(DocumentGroup document, Klevas.Core.Orm.IOrmActionCollection list) : base(document, list)
        {
            this.document = document;
        }

        protected override void InitializeComponent()
        {
            Columns.Add(new UiListColumn(Lang.GetString("EilNr"), "sequenceNumber", QueryFieldType.String, 40));
            Columns.Add(new UiListColumn(Lang.GetString("PakuociuSk"), "numberOfPackages", QueryFieldType.Integer, 260));
        }

        protected override IUiGridHeaderControl GetGridHeaderControl()
        {
            IUiGridHeaderControl c = base.GetGridHeaderControl();
            return c;
        }

        protected override IUiModelController GetController(Klevas.Core.Orm.IOrmDataRow dataRow)
        {
            // A row that is not a PackagingGroup reaches the controller as null.
            PackagingUiModelController controller = new PackagingUiModelController(Factory, dataRow as PackagingGroup);
            controller.IsEditMode = true;
            return controller;
        }

        /// <summary>
        /// This supplies the blank row whenever the grid adds an entry.
        /// </summary>
        protected override Klevas.Core.Orm.OrmEntityRowCore GetNewOrmEntityRow() => new PackagingGroup();
    }
}
