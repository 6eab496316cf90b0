/*
 * Describes the grid for a document group's additional-information rows, with two columns bound to
 * code and text. The text column is marked full width so it takes the space left after the
 * 100-wide code column. Opening a row builds an AdditionalInformationUiModelController in edit
 * mode over it, and a new row starts as an empty AdditionalInformationGroup.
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
    public class AdditionalInformationUiModelListDescriptor : HxDocumentListUiModelDescriptor<AdditionalInformationGroup>
    {
        private DocumentGroup document;
        public AdditionalInformationUiModelListDescriptor(DocumentGroup document, IOrmActionCollection list)
            : base(document, list, null)
        {
            this.document = document;
        }

        protected override void InitializeComponent()
        {
            Columns.Add(new UiListColumn(Fendezo.Klevas.Lang.GetString("Kodas"), "code", QueryFieldType.String, 100) { });
            Columns.Add(new UiListColumn(Fendezo.Klevas.Lang.GetString("Text"), "text", QueryFieldType.String, 120) { IsFullWidthColumn = true });
        }

        protected override IUiGridHeaderControl GetGridHeaderControl()
        {
            var columnHeader = base.GetGridHeaderControl();
            return columnHeader;
        }

        /// <summary>
        /// The row is cast with as, so a row of any other type reaches the controller as null
        /// rather than failing here.
        /// </summary>
        protected override IUiModelController GetController(IOrmDataRow dataRow)
        {
            var controller = new AdditionalInformationUiModelController<AdditionalInformationGroup>(Factory, dataRow as AdditionalInformationGroup) { IsEditMode = true };
            return controller;
        }

        /// <summary>
        /// Supplies the empty entity used when this list adds a row.
        /// </summary>
        protected override OrmEntityRowCore GetNewOrmEntityRow()
        {
            return new AdditionalInformationGroup();
        }

    }
}
