/*
 * Archive list of eur_arc1 records for the customs module. It hands the base class an Eur1Query
 * for the list data and a factory for Eur1PPMExporter instances, and builds print arguments from
 * the selected ids.
 */
namespace Fendezo.Muitine.Customs.Eur1.Archive
{
    using Fendezo.Klevas.Core.Controls;
    using Fendezo.Muitine.Core;
    using Fendezo.Muitine.Basic.Classification;
    using Fendezo.Muitine.Core.Application;
    using Fendezo.Muitine.Core.Document;
    using Fendezo.Muitine.Core.Print;
    using BD = Fendezo.Muitine.Customs.BD;
    using Fendezo.Muitine.Customs.Eur1.Print;
    using Fendezo.Muitine.Customs.EUR1;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class Eur1ArchiveListUiModelDescriptor : ArchiveListUiModelDescriptor<eur_arc1>
    {
        /// <summary>
        /// Parameterless constructor; no form getter, query or exporter factory is passed to the
        /// base.
        /// </summary>
        public Eur1ArchiveListUiModelDescriptor() : base()
        {
        }

        /// <summary>
        /// The exporter is supplied as a lambda, so a new Eur1PPMExporter is created each time the
        /// base invokes it.
        /// </summary>
        public Eur1ArchiveListUiModelDescriptor(Func<MuitineDocumentEditArgs, UiModelForm> formGetter) : base(formGetter, new Eur1Query(), () => { return new Eur1PPMExporter(); })
        {
        }

        /// <summary>
        /// Null when MuitineApplication.Environment is null, through the null-conditional access.
        /// </summary>
        public override ModuleEngine Module => MuitineApplication.Environment?.CustomsModule;

        /// <summary>
        /// The id sequence is materialized with ToList before being handed to
        /// Eur1DocumentPrintArgs.FromList.
        /// </summary>
        public override DocumentPrintArgsBase GetPrintArgs(IEnumerable<string> idList) => Eur1DocumentPrintArgs.FromList(idList.ToList());

        protected override BD.MuitineDocumentType DocumentType => BD.MuitineDocumentType.Eur2;

        /// <summary>
        /// Adds no components beyond what the base class provides.
        /// </summary>
        protected override void InitializeComponent()
        {
        }
    }
}
