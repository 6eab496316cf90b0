/*
 * Lists BD header items in one column, bound to TPAVAD and captioned with the localized "Kodas"
 * text, that is not sortable. New rows are added through a button, with a temporary item, and the
 * new row is selected.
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
    public class D29UiModelListDescriptor : BdHeaderListUiModelDescriptor<BDHeaderListItem>
    {        
        public D29UiModelListDescriptor(DocumentGroup document, IOrmActionCollection list) : base(document, list)
        {            
        }

        protected override void InitializeComponent()
        {
            HasTemporaryItem = true;
            MustSelectNewRecordRow = true;
            EditType = ListEditType.AddinButton;           
            Columns.Add(new UiListColumn(Lang.GetString("Kodas"), "TPAVAD", QueryFieldType.String, 250) { IsSortable = false });
        }

    }
}
