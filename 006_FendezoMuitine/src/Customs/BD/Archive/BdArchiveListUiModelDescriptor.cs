/*
 * Lists the declarations' archive rows (arch_01, read through BDArchiveQuery) under the customs
 * module, builds BD print arguments from the chosen ids, and hands the base a factory lambda that
 * makes a BdPPMExporter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Print;
using Fendezo.Muitine.Customs.Bd.Archive;

namespace Fendezo.Muitine.Customs.BD.Archive
{
    /// <summary>
    /// Archive list screen of the declarations (arch_01 over BDArchiveQuery), with their print
    /// arguments and PPM export.
    /// </summary>
    public class BdArchiveListUiModelDescriptor : ArchiveListUiModelDescriptor<arch_01>
    {
        public BdArchiveListUiModelDescriptor()
        {
        }

        /// <summary>
        /// The base gets formGetter, a new query, and a lambda that makes a fresh BdPPMExporter on
        /// every call.
        /// </summary>
        public BdArchiveListUiModelDescriptor(Func<MuitineDocumentEditArgs, UiModelForm> formGetter)
            : base(formGetter, new BDArchiveQuery(), () => new BdPPMExporter())
        {
        }

        /// <summary>
        /// Null while the application environment is unset.
        /// </summary>
        public override ModuleEngine Module => MuitineApplication.Environment?.CustomsModule;

        /// <summary>
        /// The ids are copied into a list before FromList gets them, so a lazy sequence is
        /// enumerated once, here.
        /// </summary>
        public override DocumentPrintArgsBase GetPrintArgs(IEnumerable<string> idList) => BdDocumentPrintArgs.FromList(idList.ToList());

        protected override MuitineDocumentType DocumentType => MuitineDocumentType.Bd;

        protected override void InitializeComponent()
        {
        }
    }
}
