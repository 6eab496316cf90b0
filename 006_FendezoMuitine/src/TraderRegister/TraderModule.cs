/*
 * Sets up the trader register module under the name "Trader" with its classification factory.
 * Every construction also registers the ie07_1 type as document type IE07. IsActive is true only
 * while the license holds the IgaliotoSiuntejoRegistras signature.
 */
using Alranix.Muitine.Core.Application;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Muitine.Core;
using Fendezo.Muitine.Core.Application;
using muitine.server.Shared.Enums.CloudHasp;
using System;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.TraderRegister
{
    /// <summary>
    /// Įgaliotojo siuntėjo registro modulis.
    /// </summary>
    public class TraderModule : ModuleEngine
    {
        public TraderModule(MuitineEnvironment environment, MuitineModulesController modules) : base(environment, modules, "Trader")
        {
            Factory = new Basic.Classification.TraderRegisterModuleFactory(modules);
            MuitineDocumentTypeExtension.Register(typeof(IE07.ie07_1), null, MuitineDocumentType.IE07);
        }

        public override bool IsActive => IsLicensed(Signatures.IgaliotoSiuntejoRegistras);
    }
}
