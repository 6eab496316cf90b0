/*
 * Describes the archive list UI for Bd documents. The form-getter constructor gives the base a new
 * LaikinaArchiveQuery and a factory that creates a BdPPMExporter on each call. The overrides
 * supply the customs module, print arguments built from the selected ids, and a fixed document
 * type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using Fendezo.Klevas.Core.Query;
using Fendezo.Klevas.Core.Controls;

using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Archive;
using Fendezo.Muitine.Core.Print;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Bd.Archive
{
    public class LaikinaArchiveListUiModelDescriptor : ArchiveListUiModelDescriptor<arch_01>
    {
        //------------------------------------------------------------------
        public LaikinaArchiveListUiModelDescriptor() : base()
        {
        }

        //------------------------------------------------------------------
        public LaikinaArchiveListUiModelDescriptor(Func<MuitineDocumentEditArgs, UiModelForm> formGetter)
            : base(formGetter, new LaikinaArchiveQuery(), () => new BdPPMExporter())
        {
        }

        //------------------------------------------------------------------
        public override Core.ModuleEngine Module
        {
            get
            {
                // Yields null instead of throwing when MuitineApplication.Environment is not set.
                return Fendezo.Muitine.Core.Application.MuitineApplication.Environment?.CustomsModule;
            }
        }

        //------------------------------------------------------------------
        public override DocumentPrintArgsBase GetPrintArgs(IEnumerable<string> idList)
        {
            // idList is copied into a list before FromList gets it, so a lazy sequence is
            // enumerated exactly once here.
            return BdDocumentPrintArgs.FromList(idList.ToList());
        }

        //------------------------------------------------------------------
        protected override MuitineDocumentType DocumentType
        {
            get
            {
                // Every instance reports Bd as its document type.
                return MuitineDocumentType.Bd;
            }
        }

        //------------------------------------------------------------------
        protected override void InitializeComponent()
        {
        }
    }
}
