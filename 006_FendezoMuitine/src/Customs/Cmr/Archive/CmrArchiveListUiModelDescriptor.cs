/*
 * Configures the CMR archive list. The base receives the form getter, a CmrQuery and a factory
 * that creates a CmrPPMExporter each time it is called. This class fixes the document type to Cmr
 * and the module to the customs module. For printing, it turns the selected ids into a list and
 * builds CMR print arguments from it.
 */
using System;
using System.Linq;
using System.Net.Mail;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Print;
using Fendezo.Muitine.Core.Query;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Query;
using System.Collections.Generic;
using Fendezo.Muitine.Customs.Cmr.PpmFormat;
using Fendezo.Muitine.Customs.Cmr.Print;

namespace Fendezo.Muitine.Customs.Cmr.Archive
{
    public class CmrArchiveListUiModelDescriptor : ArchiveListUiModelDescriptor<cmr_arc1>
    {
        public CmrArchiveListUiModelDescriptor() { }
        public CmrArchiveListUiModelDescriptor(Func<MuitineDocumentEditArgs, UiModelForm> formGetter)
            : base(formGetter, new CmrQuery(), () => new CmrPPMExporter()) { }
        /// <summary>
        /// Null when no application environment is set.
        /// </summary>
        public override ModuleEngine Module => MuitineApplication.Environment?.CustomsModule;
        public override DocumentPrintArgsBase GetPrintArgs(IEnumerable<string> idList) => CmrDocumentPrintArgs.FromList(idList.ToList());
        protected override MuitineDocumentType DocumentType => MuitineDocumentType.Cmr;
        protected override void InitializeComponent() { }
    }
}
