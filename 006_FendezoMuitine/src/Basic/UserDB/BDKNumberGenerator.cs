using Fendezo.Framework.Core.Application;

namespace Fendezo.Muitine.Basic.UserDB
{
    public class BDKNumberGenerator
    {
        public BDKNumberGenerator(ApplicationEnvironmentCore environment)
        {
            Environment = environment;
        }

        public ApplicationEnvironmentCore Environment { get; private set; }

        /// <summary>
        /// The fixed text parts of the number by position: 1, 2-12 and 13..19.
        /// </summary>
        public string TxtS01 { get; set; }

        public string TxtS02 { get; set; }

        public string TxtS13 { get; set; }

        public string TxtS14 { get; set; }

        public string TxtS15 { get; set; }

        public string TxtS16 { get; set; }

        public string TxtS17 { get; set; }

        public string TxtS18 { get; set; }

        public string TxtS19 { get; set; }

        /// <summary>
        /// Start position of the employee code and the position after it.
        /// </summary>
        public int TxtUserKod1 { get; set; }

        public int TxtUserKod2 { get; set; }

        /// <summary>
        /// Start position of the day of month and the position after it.
        /// </summary>
        public int TxtMDiena1 { get; set; }

        public int TxtMDiena2 { get; set; }

        /// <summary>
        /// Start position of the sequence number and the position after it.
        /// </summary>
        public int TxtEilNr1 { get; set; }

        public int TxtEilNr2 { get; set; }

        public void Initialize()
        {
        }

        public string CSkyrik { get; set; }

        public string DSkyrik { get; set; }

        public string ESkyrik { get; set; }
    }
}
