using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.ATR.Print
{
    public class AtrParameters : DocumentGroup
    {
        public AtrParameters()
        {
        }

        public AtrParameters(IDocument parent) : base(parent)
        {
        }
    }
}
