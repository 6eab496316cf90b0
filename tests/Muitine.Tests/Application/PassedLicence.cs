using System;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Application.Registration;
using muitine.server.Shared.Enums.CloudHasp;

namespace Muitine.Tests.Application
{
    /// <summary>
    /// Leaves the state that a passed licence check with the given signatures leaves: the
    /// licence manager's engine holds the signatures and the result is OK. Tests only: nothing in
    /// the program can reach it.
    /// </summary>
    internal static class PassedLicence
    {
        public const Signatures AllModules = Signatures.MuitineWin | Signatures.SandelisAll | Signatures.Sandelis | Signatures.Mdas |
            Signatures.Ntks | Signatures.IgaliotoSiuntejoRegistras | Signatures.Dtar | Signatures.Cloud | Signatures.IMdas | Signatures.SVS | Signatures.Cle;

        private class CheckedEngine : LicenceEngine
        {
            public CheckedEngine(MuitineEnvironment environment, Signatures signatures) : base(environment)
            {
                Id = "TEST";
                Signatures = signatures;
                ExpirationDate = DateTime.Today.AddYears(1);
            }

            public override bool Check(LicenceInfo info)
            {
                return true;
            }
        }

        public static void Leave(MuitineEnvironment environment, Signatures signatures = AllModules)
        {
            var manager = environment.LicenceManager;
            typeof(LicenceManager).GetProperty(nameof(LicenceManager.LicenceEngine)).SetValue(manager, new CheckedEngine(environment, signatures));
            typeof(LicenceManager).GetProperty(nameof(LicenceManager.LicenceCheckResult)).SetValue(manager, LicenceCheckResult.OK);
        }
    }
}
