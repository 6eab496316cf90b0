/*
 * Defines the guarantee grid of a document group. Its five columns are sequence number, guarantee
 * type, GRN, access code and amount. Each row is edited by a GuaranteeUiModelController in edit
 * mode. Rows the grid adds start as an empty GuaranteeGroup.
 */
using Fendezo.Klevas;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.IMdas.Hx;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Query;

namespace Fendezo.Muitine.IMdas.List
{
    public class GuaranteeUiModelListDescriptor : HxDocumentListUiModelDescriptor<GuaranteeGroup>
    {
        private DocumentGroup document;

        public GuaranteeUiModelListDescriptor(DocumentGroup document, Klevas.Core.Orm.IOrmActionCollection list) : base(document, list)
        {
            this.document = document;
        }

        protected override void InitializeComponent()
        {
            Columns.Add(new UiListColumn(Lang.GetString("EilNr"), "sequenceNumber", QueryFieldType.String, 40));
            Columns.Add(new UiListColumn(Lang.GetString("Tipas"), "guaranteeTypeText", QueryFieldType.String, 50));
            Columns.Add(new UiListColumn(Lang.GetString("GRN"), "grnText", QueryFieldType.String, 150));
            Columns.Add(new UiListColumn(Lang.GetString("PrieigosKodas"), "accessCodeText", QueryFieldType.String, 50));
            Columns.Add(new UiListColumn(Lang.GetString("Suma"), "amountToBeCoveredText", QueryFieldType.Float, 80));
        }

        protected override IUiGridHeaderControl GetGridHeaderControl()
        {
            IUiGridHeaderControl c = base.GetGridHeaderControl();
            return c;
        }

        protected override IUiModelController GetController(Klevas.Core.Orm.IOrmDataRow dataRow)
        {
            // A row that is not a GuaranteeGroup reaches the controller as null.
            GuaranteeUiModelController controller = new GuaranteeUiModelController(Factory, dataRow as GuaranteeGroup);
            controller.IsEditMode = true;
            return controller;
        }

        /// <summary>
        /// This supplies the blank row whenever the grid asks for a new entity.
        /// </summary>
        protected override Klevas.Core.Orm.OrmEntityRowCore GetNewOrmEntityRow() => new GuaranteeGroup();
    }
}
