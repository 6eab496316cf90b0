/*
 * Plugs DtarHead into the generic archive list: the caller's form getter, which builds a form from
 * edit arguments, goes straight to the base class, and DocumentType reports
 * MuitineDocumentType.DtarHead.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Dtar;
using System;

namespace Fendezo.Muitine.Customs.BD.Archive
{
    /// <summary>
    /// The archive list of the DTAR shipments.
    /// </summary>
    public class DtarHeadArchiveListUiModelDescriptor : ArchiveListUiModelDescriptor<DtarHead>
    {
        public DtarHeadArchiveListUiModelDescriptor(Func<MuitineDocumentEditArgs, UiModelForm> formGetter)
            : base(formGetter)
        {
        }

        protected override MuitineDocumentType DocumentType => MuitineDocumentType.DtarHead;
    }
}
