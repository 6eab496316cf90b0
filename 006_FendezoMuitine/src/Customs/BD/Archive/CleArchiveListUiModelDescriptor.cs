/*
 * Binds the CLE archive list screen to its parts: it lists arch_01 rows, gets its data from
 * CleArchiveQuery, and exports through a factory that builds a new BdPPMExporter when called. It
 * also reports the CLE module and the BDArchive document type, and it builds print arguments from
 * the selected ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Cle;
using Fendezo.Muitine.Core;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Print;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Archive;
using Fendezo.Muitine.Customs.PPMExport;


namespace Fendezo.Muitine.Customs.Bd.Archive
{
    public class CleArchiveListUiModelDescriptor : ArchiveListUiModelDescriptor<arch_01>
    {
        public CleArchiveListUiModelDescriptor()
        {
        }

        public CleArchiveListUiModelDescriptor(Func<MuitineDocumentEditArgs, UiModelForm> formGetter) : base(formGetter, new CleArchiveQuery(), () => new BdPPMExporter())
        {
        }
        
        /// <summary>
        /// The null-conditional access yields null when the application environment is not set.
        /// </summary>
        public override ModuleEngine Module => MuitineApplication.Environment?.CleModule;
        /// <summary>
        /// The id sequence is materialised into a list before it reaches
        /// BdDocumentPrintArgs.FromList.
        /// </summary>
        public override DocumentPrintArgsBase GetPrintArgs(IEnumerable<string> idList) => BdDocumentPrintArgs.FromList(idList.ToList());
        protected override MuitineDocumentType DocumentType => MuitineDocumentType.BDArchive;
        protected override void InitializeComponent()
        {
        }
    }
}
