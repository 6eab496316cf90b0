/*
 * Sets up the Cle module. Building it creates its factory and maps the Cle-related document types
 * to the BDDocument document class and the arch_01 archive row. The module counts as active only
 * while the licence carries the Cle signature.
 */
using Alranix.Muitine.Core.Application;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Muitine.Core;
using Fendezo.Muitine.Core.Application;
using muitine.server.Shared.Enums.CloudHasp;
using System;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Archive;

namespace Fendezo.Muitine.Cle.Module
{
    /// <summary>
    /// CLE modulis.
    /// </summary>
    public class CleModule : ModuleEngine
    {
        public CleModule(MuitineEnvironment environment, MuitineModulesController modules) : base(environment, modules, "Cle")
        {
            Factory = new CleModuleFactory(modules);
            // The mapping is made when the module is built, so these five document types resolve
            // only after a CleModule exists; all five share BDDocument and arch_01.
            MuitineDocumentTypeExtension.Register(typeof(BDDocument), typeof(arch_01), MuitineDocumentType.Package, MuitineDocumentType.CleRekvizitas, MuitineDocumentType.Cle, MuitineDocumentType.BDArchive, MuitineDocumentType.ConsolidatedLoadBD);
        }

        /// <summary>
        /// Checked on each read, so a licence change is seen without rebuilding the module.
        /// </summary>
        public override bool IsActive => IsLicensed(Signatures.Cle);
    }
}
