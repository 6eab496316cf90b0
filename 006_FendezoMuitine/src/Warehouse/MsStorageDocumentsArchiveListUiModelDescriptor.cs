/*
 * Lists archived storage documents for searching and viewing only. The constructor that takes a
 * form getter passes it to the base with a new MsStorageDocumentQuery and turns off clone, delete,
 * edit and create. The parameterless constructor leaves those flags as the base sets them. The
 * ribbon toolbar is cut down to query text, query clearing and statistics.
 */
using System;
using System.Data.Linq;
using System.Windows.Forms;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Customs;
using Fendezo.Muitine.Warehouse.Lists;

namespace Fendezo.Muitine.Warehouse
{
    public class MsStorageDocumentsArchiveListUiModelDescriptor : WarehouseBaseArchiveListUiModelDescriptor<MsStorageDocuments>
    {
        public MsStorageDocumentsArchiveListUiModelDescriptor()
        {
        }

        public MsStorageDocumentsArchiveListUiModelDescriptor(Func<MuitineDocumentEditArgs, UiModelForm> formGetter) : base(formGetter, new MsStorageDocumentQuery())
        {
            CanCloneRecord = false;
            CanDeleteRecord = false;
            CanEditRecord = false;
            CanCreateNewRecord = false;
        }

        protected override void AdditionalRibbonInitialize(ListHeaderUserControl model)
        {
             model.ToolbarControls = QueryToolbarControls.QueryText |
                                    QueryToolbarControls.QueryClear |
                                    QueryToolbarControls.ShowStatistics;
        }
    }
}
