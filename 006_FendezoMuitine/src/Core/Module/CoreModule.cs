/*
 * Core module of the program: it registers the program's general parameters, each with a typed
 * default, and turns some of them into derived settings. IsPackageMode reads and writes the
 * inverse of _lSeparateDoc. LockingMode combines the licence edition with LockingModeInt.
 * OwnCurrency exposes a parameter held in a private field. Every parameter is created in the
 * constructor, after Factory is set, and later code reads their Value.
 */
using Alranix.Muitine.Core.Application;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Application.Registration;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Core.Module
{
    /// <summary>
    /// Pagrindinis programos modulis.
    /// </summary>
    public class CoreModule : ModuleEngine
    {
        public CoreModule(MuitineEnvironment environment, MuitineModulesController modules) : base(environment, modules, "Core")
        {
            // Each parameter takes its property's own name through nameof, so renaming a property
            // changes the name handed to Parameter. The second argument is the default, whose type
            // fixes the parameter's type (int, string or bool).
            Factory = new CoreModuleFactory(modules);
            _hpk_chk = Parameter(nameof(_hpk_chk), 0);
            _IT_GlobalTimeout = Parameter(nameof(_IT_GlobalTimeout), 0);
            _IT_ProxyAdress = Parameter(nameof(_IT_ProxyAdress), "");
            _IT_ProxyUse = Parameter(nameof(_IT_ProxyUse), false);
            _IT_ProxyUserN = Parameter(nameof(_IT_ProxyUserN), "");
            _IT_ProxyUserP = Parameter(nameof(_IT_ProxyUserP), "");
            _lSeparateDoc = Parameter(nameof(_lSeparateDoc), false);
            _mtb_flg = Parameter(nameof(_mtb_flg), 0);
            _orb_flg = Parameter(nameof(_orb_flg), 0);
            _prb4_flg = Parameter(nameof(_prb4_flg), 0);
            _prb_flg = Parameter(nameof(_prb_flg), 0);
            _PrnRekvizit2Sara = Parameter(nameof(_PrnRekvizit2Sara), false);
            _PrnRekvizitOfOrg = Parameter(nameof(_PrnRekvizitOfOrg), "");
            _uzb_flg = Parameter(nameof(_uzb_flg), 0);
            BackupExcludeEmv = Parameter(nameof(BackupExcludeEmv), false);
            BackupLocation = Parameter(nameof(BackupLocation), "");
            CloseBeforeNew = Parameter(nameof(CloseBeforeNew), false);
            DeleteAdminOnly = Parameter(nameof(DeleteAdminOnly), false);
            Global = Parameter(nameof(Global), "");
            LockingModeInt = Parameter(nameof(LockingModeInt), 0);
            OnStartupCloseTabs = Parameter(nameof(OnStartupCloseTabs), false);
            OnStartupOpenArch = Parameter(nameof(OnStartupOpenArch), false);
            PAR_CCLOUDAPIURL = Parameter(nameof(PAR_CCLOUDAPIURL), "");
            // Passed the literal "OwnCurrency" rather than the field's name, so it matches the
            // public property. The default is the code "EUR".
            ownCurrency = Parameter("OwnCurrency", "EUR");
        }

        public ParameterEngineCore<int> _hpk_chk { get; }
        public ParameterEngineCore<int> _IT_GlobalTimeout { get; }
        public ParameterEngineCore<string> _IT_ProxyAdress { get; }
        public ParameterEngineCore<bool> _IT_ProxyUse { get; }
        public ParameterEngineCore<string> _IT_ProxyUserN { get; }
        public ParameterEngineCore<string> _IT_ProxyUserP { get; }
        public ParameterEngineCore<bool> _lSeparateDoc { get; }
        public ParameterEngineCore<int> _mtb_flg { get; }
        public ParameterEngineCore<int> _orb_flg { get; }
        public ParameterEngineCore<int> _prb4_flg { get; }
        public ParameterEngineCore<int> _prb_flg { get; }
        public ParameterEngineCore<bool> _PrnRekvizit2Sara { get; }
        public ParameterEngineCore<string> _PrnRekvizitOfOrg { get; }
        public ParameterEngineCore<int> _uzb_flg { get; }
        public ParameterEngineCore<bool> BackupExcludeEmv { get; }
        public ParameterEngineCore<string> BackupLocation { get; }
        public ParameterEngineCore<bool> CloseBeforeNew { get; }
        public ParameterEngineCore<bool> DeleteAdminOnly { get; }
        public ParameterEngineCore<string> Global { get; }
        public ParameterEngineCore<int> LockingModeInt { get; }
        public ParameterEngineCore<bool> OnStartupCloseTabs { get; }
        public ParameterEngineCore<bool> OnStartupOpenArch { get; }
        public ParameterEngineCore<string> PAR_CCLOUDAPIURL { get; }

        /// <summary>
        /// Documents open as packages; kept inverted in _lSeparateDoc.
        /// </summary>
        public bool IsPackageMode
        {
            get { return !_lSeparateDoc.Value; }
            set { _lSeparateDoc.Value = !value; }
        }

        /// <summary>
        /// Document locking applies to the multi-user (server) editions only; LockingModeInt keeps
        /// the picked position: 0 owner, 1 owner and administrator, 2 everyone.
        /// </summary>
        public MuitineDocumentLockingMode LockingMode
        {
            get
            {
                // A missing environment or licence manager gives null, which matches neither
                // server edition and so yields None.
                var licenceType = MuitineEnvironment?.LicenceManager?.LicenceType;
                if (licenceType != LicenceTypes.Edition_Server && licenceType != LicenceTypes.Edition_ServerUnlimited)
                    return MuitineDocumentLockingMode.None;

                // Any value other than 1 or 2, such as 0, -1 or 5, falls to Owner.
                switch (LockingModeInt.Value)
                {
                    case 1: return MuitineDocumentLockingMode.OwnerAndAdministrator;
                    case 2: return MuitineDocumentLockingMode.Everyone;
                    default: return MuitineDocumentLockingMode.Owner;
                }
            }
        }

        /// <summary>
        /// Kept private so callers only read the currency, through OwnCurrency.
        /// </summary>
        private readonly ParameterEngineCore<string> ownCurrency;

        /// <summary>
        /// Code of the national currency amounts are kept in.
        /// </summary>
        public string OwnCurrency => ownCurrency.Value;
    }
}
