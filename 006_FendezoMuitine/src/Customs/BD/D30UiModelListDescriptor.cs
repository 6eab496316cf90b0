/*
 * Lists the authorized goods locations of a BD header in one non-sortable column bound to
 * LocationOfGoods. Rows are added through a button, with a temporary item, and the new row is
 * selected.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Customs.BD.HeaderLists;
using Fendezo.Muitine.Customs.BD.Header;
using System;
using System.Text;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.Bd
{
    public class D30UiModelListDescriptor : BdHeaderListUiModelDescriptor<AuthorizedLocationOfGoods>
    {        
        public D30UiModelListDescriptor(DocumentGroup document, IOrmActionCollection list) : base(document, list)
        {           
        }

        protected override void InitializeComponent()
        {
            HasTemporaryItem = true;
            MustSelectNewRecordRow = true;
            EditType = ListEditType.AddinButton;
            Columns.Add(new UiListColumn(Lang.GetString("Kodas"), "LocationOfGoods", QueryFieldType.String, 250) { IsSortable = false });
        }

        /// <summary>
        /// A new row is created with no document passed to it, unlike the vehicle list rows.
        /// </summary>
        protected override Klevas.Core.Orm.OrmEntityRowCore GetNewOrmEntityRow()
        {
            return new AuthorizedLocationOfGoods();
        }
    }
}
