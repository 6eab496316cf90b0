using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.TemporaryData;

namespace Fendezo.Muitine.Customs
{
    public class AdditionalInformation : BDTemporaryListItem
    {
        public AdditionalInformation()
        {
        }

        public AdditionalInformation(IDocument parent) : base(parent)
        {
        }
    }
}
