/*
 * Configures the archive list for this document type over atr_arc1 rows. It supplies the base list
 * with a query, an exporter factory, print arguments built from selected ids, the document type
 * and the module.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Core.Print;
using Fendezo.Muitine.Customs.ATR.Print;
using Fendezo.Muitine.Customs.BD;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fendezo.Muitine.Customs.ATR
{
    public class AtrArchiveListUiModelDescriptor : ArchiveListUiModelDescriptor<atr_arc1>
    {
        /// <summary>
        /// This constructor calls the base with no form getter, query or exporter.
        /// </summary>
        public AtrArchiveListUiModelDescriptor() : base()
        {
        }

        /// <summary>
        /// The exporter is passed as a factory lambda, so a new AtrPPMExporter is created each time
        /// the delegate is invoked.
        /// </summary>
        public AtrArchiveListUiModelDescriptor(Func<MuitineDocumentEditArgs, UiModelForm> formGetter) : base(formGetter, new AtrQuery(), () => new AtrPPMExporter())
        {
        }

        public override DocumentPrintArgsBase GetPrintArgs(IEnumerable<string> idList)
        {
            // The ids are materialized into a list before FromList, so an empty selection produces
            // an empty list.
            return Print.AtrDocumentPrintArgs.FromList(idList.ToList());
        }

        protected override MuitineDocumentType DocumentType
        {
            get
            {
                return MuitineDocumentType.Atr;
            }
        }

        public override Fendezo.Muitine.Core.ModuleEngine Module
        {
            get
            {
                // This returns null when Environment is null, and otherwise its CustomsModule.
                return Core.Application.MuitineApplication.Environment?.CustomsModule;
            }
        }

        /// <summary>
        /// This empty override never calls the base method, so the base InitializeComponent does
        /// not run for this list.
        /// </summary>
        protected override void InitializeComponent()
        {

        }
    }
}
