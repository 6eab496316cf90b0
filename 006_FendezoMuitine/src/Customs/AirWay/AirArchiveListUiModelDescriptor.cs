/*
 * Lists archived air waybill records for the customs module. It supplies the Air document type,
 * print arguments built from selected ids, and an exporter factory.
 */
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Basic.Classification;
using System.Collections.Generic;
using System.Linq;
using Fendezo.Muitine.Core;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.Print;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Print;
using Fendezo.Muitine.Customs.AirWay.Print;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Customs.Air;
using Fendezo.Klevas.Core.Query;

namespace Fendezo.Muitine.Customs.AirWay
{
    public class AirArchiveListUiModelDescriptor : ArchiveListUiModelDescriptor<air_arc1>
    {
        public AirArchiveListUiModelDescriptor() : base()
        {
        }

        /// <summary>
        /// A new AirPPMExporter is produced each time the lambda runs, and AirQuery drives the
        /// list.
        /// </summary>
        public AirArchiveListUiModelDescriptor(System.Func<MuitineDocumentEditArgs, UiModelForm> formGetter) : base(formGetter, new AirQuery(), () => new PpmFormat.AirPPMExporter())
        {
        }
        public override ModuleEngine Module => MuitineApplication.Environment?.CustomsModule;
        /// <summary>
        /// The selected ids are copied into a list before AirDocumentPrintArgs reads them.
        /// </summary>
        public override DocumentPrintArgsBase GetPrintArgs(IEnumerable<string> idList) => AirDocumentPrintArgs.FromList(idList.ToList());
        protected override MuitineDocumentType DocumentType => MuitineDocumentType.Air;
        /// <summary>
        /// Left empty without calling base, so nothing extra is set up here.
        /// </summary>
        protected override void InitializeComponent()
        {
        }
    }
}
