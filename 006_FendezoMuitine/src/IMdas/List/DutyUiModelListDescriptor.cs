/*
 * Sets up the list of TaxBaseInfoGroup rows for a document group. It defines three text columns:
 * sequence number, measurement unit and quantity. Opening a row gives a
 * TaxBaseInfoGroupUiModelController in edit mode, and adding a row starts from an empty
 * TaxBaseInfoGroup.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.IMdas.Hx;
using Fendezo.Muitine.Resources;

namespace Fendezo.Muitine.IMdas.List
{
    public class DutyUiModelListDescriptor : HxDocumentListUiModelDescriptor<TaxBaseInfoGroup>
    {
        private DocumentGroup document;
        #region Constructors

        public DutyUiModelListDescriptor(DocumentGroup document, IOrmActionCollection list ):
            base(document, list)
        {
            this.document = document;

        }

        #endregion
       
        #region HxDocumentListUiModelDescriptor Implementation

        /// <summary>
        /// Each column ties a localized caption to a field name, with the width as the last
        /// argument. The quantity column is read as a string, not as a number.
        /// </summary>
        protected override void InitializeComponent() 
        {
            Columns.Add(new UiListColumn(Lang.GetString("EilNr"), "sequenceNumber", QueryFieldType.String, 40));
            Columns.Add(new UiListColumn(Lang.GetString("MatavimoVienetai"), "measurementUnitAndQualifier", QueryFieldType.String, 100));
            Columns.Add(new UiListColumn(Lang.GetString("kiekis"), "quantity", QueryFieldType.String, 160));
        }

        protected override IUiGridHeaderControl GetGridHeaderControl()
        {
            IUiGridHeaderControl control = base.GetGridHeaderControl();
            return control;
        }

        /// <summary>
        /// The row is cast with "as", so a row of another type reaches the controller as null.
        /// </summary>
        protected override IUiModelController GetController(IOrmDataRow dataRow) 
        {
            return new TaxBaseInfoGroupUiModelController(Factory, dataRow as TaxBaseInfoGroup) {IsEditMode = true};
        }

        /// <summary>
        /// Returns a fresh, unsaved group with no values set, so a new row begins empty.
        /// </summary>
        protected override OrmEntityRowCore GetNewOrmEntityRow()
        {
            return new TaxBaseInfoGroup();
        }

        #endregion
    }
}
