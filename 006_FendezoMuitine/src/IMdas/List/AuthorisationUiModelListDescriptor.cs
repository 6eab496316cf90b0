/*
 * Describes the grid listing a document group's authorisations with four columns: sequence number
 * (40 wide), type text, reference number (the widest at 260) and holder. Opening a row builds an
 * AuthorisationUiModelController in edit mode over it, and a new row starts as an empty
 * AuthorisationGroup.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.IMdas.Hx;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Query;
using Fendezo.Muitine.Core.Security;
using System;
using System.Windows.Forms;

namespace Fendezo.Muitine.IMdas.List
{
    public class AuthorisationUiModelListDescriptor : HxDocumentListUiModelDescriptor<AuthorisationGroup>
    {
        private DocumentGroup document;
        public AuthorisationUiModelListDescriptor(DocumentGroup document, IOrmActionCollection list)
            : base(document, list, null)
        {
            this.document = document;
        }

        protected override void InitializeComponent()
        {
            Columns.Add(new UiListColumn(Fendezo.Klevas.Lang.GetString("EilNr"), "sequenceNumber", QueryFieldType.String, 40) { });
            Columns.Add(new UiListColumn(Fendezo.Klevas.Lang.GetString("Tipas"), "TypeText", QueryFieldType.String, 80) { });
            Columns.Add(new UiListColumn(Fendezo.Klevas.Lang.GetString("Numeris"), "referenceNumber", QueryFieldType.String, 260) { });
            Columns.Add(new UiListColumn(Fendezo.Klevas.Lang.GetString("Turetojas"), "holderOfAuthorisation", QueryFieldType.String, 80) { });
        }

        protected override IUiGridHeaderControl GetGridHeaderControl()
        {
            var columnHeader = base.GetGridHeaderControl();
            return columnHeader;
        }

        /// <summary>
        /// The as cast passes null to the controller when the row is not an AuthorisationGroup.
        /// </summary>
        protected override IUiModelController GetController(IOrmDataRow dataRow)
        {
            var controller = new AuthorisationUiModelController(Factory, dataRow as AuthorisationGroup) { IsEditMode = true };
            return controller;
        }

        /// <summary>
        /// Supplies the empty entity used when this list adds a row.
        /// </summary>
        protected override OrmEntityRowCore GetNewOrmEntityRow()
        {
            return new AuthorisationGroup();
        }

    }
}
