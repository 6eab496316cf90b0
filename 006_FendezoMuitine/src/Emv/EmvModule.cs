using Alranix.Muitine.Core.Application;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Muitine.Core;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Messages;
using muitine.server.Shared.Enums.CloudHasp;
using System;
using System.IO;
using System.Threading;

namespace Fendezo.Muitine.Emv
{
    /// <summary>
    /// EMV (e. muitinės) pranešimų modulis.
    /// </summary>
    public class EmvModule : ModuleEngine
    {
        public EmvModule(MuitineEnvironment environment, MuitineModulesController modules) : base(environment, modules, "Emv")
        {
            Factory = new EmvModuleFactory(modules);
            // The gateway's address is the one its settings page keeps (EmvParameters.ServiceAddress).
            PAR_EMVADDRESS = new ParameterEngineCore<string>(environment, nameof(EmvParameters.ServiceAddress), "", "", nameof(EmvParameters)) { AccessType = ParameterAccessType.SystemMaster };
            PAR_EMVAUTOREFRESH = Parameter(nameof(PAR_EMVAUTOREFRESH), false);
            PAR_EMVSHOWDOCUMENTINHTML = Parameter(nameof(PAR_EMVSHOWDOCUMENTINHTML), true);
        }

        public override bool IsActive => IsLicensed(Signatures.Mdas);

        public ParameterEngineCore<string> PAR_EMVADDRESS { get; }
        public ParameterEngineCore<bool> PAR_EMVAUTOREFRESH { get; }
        public ParameterEngineCore<bool> PAR_EMVSHOWDOCUMENTINHTML { get; }

        private CancellationTokenSource automaticUpdateCancellation = new CancellationTokenSource();

        /// <summary>
        /// Folder of the messages exchanged with the EMV system.
        /// </summary>
        public string EmvSystemDirectory => Path.Combine(MuitineEnvironment.UserDirectory, "EMV");

        /// <summary>
        /// Folder of the stylesheets that show the messages.
        /// </summary>
        public string XsltDirectory => Path.Combine(MuitineEnvironment.SystemDirectory, "xslt");

        /// <summary>
        /// EMV is in use when the module is licensed and its service address is set.
        /// </summary>
        public bool IsEmvActivated => IsActive && !string.IsNullOrWhiteSpace(PAR_EMVADDRESS.Value);

        /// <summary>
        /// Observed by the automatic message update; cancelled by StopAutomaticUpdate.
        /// </summary>
        public CancellationToken AutomaticUpdateToken => automaticUpdateCancellation.Token;

        /// <summary>
        /// Raised when the automatic update must start its waiting over (its parameters changed).
        /// </summary>
        public event EventHandler AutomaticTimerReset;

        /// <summary>
        /// Stops the automatic message update; with restartable a later update can start again.
        /// </summary>
        public void StopAutomaticUpdate(bool restartable)
        {
            automaticUpdateCancellation.Cancel();
            if (restartable) automaticUpdateCancellation = new CancellationTokenSource();
        }

        public void ResetAutomaticTimer()
        {
            AutomaticTimerReset?.Invoke(this, EventArgs.Empty);
        }
    }
}
