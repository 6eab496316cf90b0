using Alranix.Muitine.Core.Application;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Muitine.Core;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Print;
using muitine.server.Shared.Enums.CloudHasp;
using System;
using System.IO;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.IMdas.Hx;
using Fendezo.Muitine.IMdas.Hx.HxImport;
using Fendezo.Klevas;

namespace Fendezo.Muitine.IMdas.Module
{
    /// <summary>
    /// IMDAS modulis.
    /// </summary>
    public class IMdasModule : ModuleEngine
    {
        public IMdasModule(MuitineEnvironment environment, MuitineModulesController modules) : base(environment, modules, "IMdas")
        {
            Factory = new IMdasModuleFactory(modules);
            MuitineDocumentTypeExtension.Register(typeof(HxDocument), typeof(hxarch1), MuitineDocumentType.ExportDeclaration, MuitineDocumentType.H6, MuitineDocumentType.H7, MuitineDocumentType.Hx1, MuitineDocumentType.ARCHYVAS6, MuitineDocumentType.ARCHYVAS7);
            MuitineDocumentPdfCreator.Register(typeof(HxDocumentPrintArgs), environment => new MuitineDocumentDataPdfCreator(environment, MuitineDocumentType.Hx1));
        }

        public override bool IsActive => IsLicensed(Signatures.IMdas);

        /// <summary>
        /// Folder of the messages exchanged with the IMDAS system.
        /// </summary>
        public string IMdasSystemDirectory => Path.Combine(MuitineEnvironment.UserDirectory, "IMDAS");

        /// <summary>
        /// Folder of the stylesheets that show the messages.
        /// </summary>
        public string XsltDirectory => Path.Combine(MuitineEnvironment.SystemDirectory, "xslt");

        /// <summary>
        /// The system the declarations are imported from, as the program's services register it.
        /// </summary>
        public IDataSourceApi DataSourceAPI => FendezoApplication.Services?.GetService(typeof(IDataSourceApi)) as IDataSourceApi;
    }
}
