/*
 * Configures the archive list for the APS document type. The parameterised constructor hands the
 * base list an ApsQuery for loading records and a factory that creates an ApsPPMExporter. The
 * caption comes from a localised string, and the module is the environment's customs module.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Print;
using Fendezo.Muitine.Customs.BD;
using System;

using System.Text;
namespace Fendezo.Muitine.Customs.APS
{
    public class ApsArchiveListUiModelDescriptor : ArchiveListUiModelDescriptor<paz_arc1>
    {
        public ApsArchiveListUiModelDescriptor()
        {
        }

        /// <summary>
        /// The exporter is passed as a lambda, so the base decides when to create each
        /// ApsPPMExporter instance; the query instance is created once per descriptor.
        /// </summary>
        public ApsArchiveListUiModelDescriptor(Func<MuitineDocumentEditArgs, UiModelForm> formGetter) : base(formGetter, new ApsQuery(), () => new ApsPPMExporter())
        {
        }

        protected override MuitineDocumentType DocumentType => MuitineDocumentType.APS;

        protected override void InitializeComponent()
        {
        }

        public override string FormCaption => Lang.GetString("PazymuSaskaituArchyvas");

        /// <summary>
        /// The null-conditional access yields null when MuitineApplication.Environment has not been
        /// set.
        /// </summary>
        public override ModuleEngine Module => MuitineApplication.Environment?.CustomsModule;
    }
}
