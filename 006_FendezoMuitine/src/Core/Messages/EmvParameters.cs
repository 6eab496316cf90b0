using Fendezo.Muitine.Core.Application;

namespace Fendezo.Muitine.Core.Messages
{
    /// <summary>
    /// Settings of the EMV gateway connection (the customs' electronic services).
    /// </summary>
    public class EmvParameters : TraderParameters
    {
        public bool IsEmvIMDASActivated { get; set; }

        public bool IsEmvNTKSActivated { get; set; }

        public bool IsEmvGVSActivated { get; set; }

        public override void SaveParameters()
        {
            base.SaveParameters();
            MuitineApplication.Environment.EmvModule?.PAR_EMVADDRESS.Load();
        }
    }
}
