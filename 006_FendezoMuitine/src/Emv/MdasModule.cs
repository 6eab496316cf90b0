/*
 * The MDAS module: it holds one system-master setting, PAR_WSADDRESS, and is active only while the
 * Mdas licence signature is held.
 */
using Alranix.Muitine.Core.Application;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Muitine.Core;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Mdas.Messages;
using muitine.server.Shared.Enums.CloudHasp;
using System;

namespace Fendezo.Muitine.Emv
{
    /// <summary>
    /// MDAS pranešimų modulis.
    /// </summary>
    public class MdasModule : ModuleEngine
    {
        public MdasModule(MuitineEnvironment environment, MuitineModulesController modules) : base(environment, modules, "Mdas")
        {
            // The service's address is the one its settings page keeps (MdasParameters.ServiceAddress).
            PAR_WSADDRESS = new ParameterEngineCore<string>(environment, nameof(MdasParameters.ServiceAddress), "", "", nameof(MdasParameters)) { AccessType = ParameterAccessType.SystemMaster };
        }

        public override bool IsActive => IsLicensed(Signatures.Mdas);

        /// <summary>
        /// Get-only; the setting object is made once, in the constructor.
        /// </summary>
        public ParameterEngineCore<string> PAR_WSADDRESS { get; }
    }
}
