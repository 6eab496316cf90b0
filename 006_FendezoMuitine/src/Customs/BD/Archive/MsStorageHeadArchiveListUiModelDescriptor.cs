/*
 * Sets up the archive list of MsStorageHead documents: the caller's form getter and a new
 * MsStorageHeadQuery go to the warehouse base descriptor, so each descriptor gets its own query,
 * and DocumentType reports MuitineDocumentType.MsStorageHead.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Warehouse;
using Fendezo.Muitine.Warehouse.Lists;
using System;

namespace Fendezo.Muitine.Customs.BD.Archive
{
    /// <summary>
    /// The archive list of the stored consignments (storage heads).
    /// </summary>
    public class MsStorageHeadArchiveListUiModelDescriptor : WarehouseBaseArchiveListUiModelDescriptor<MsStorageHead>
    {
        public MsStorageHeadArchiveListUiModelDescriptor(Func<MuitineDocumentEditArgs, UiModelForm> formGetter)
            : base(formGetter, new MsStorageHeadQuery())
        {
        }

        protected override MuitineDocumentType DocumentType => MuitineDocumentType.MsStorageHead;
    }
}
