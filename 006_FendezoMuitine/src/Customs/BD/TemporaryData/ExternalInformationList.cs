using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.TemporaryData
{
    /// <summary>
    /// The additional information rows of a good.
    /// </summary>
    public class ExternalInformationList : DocumentCollection<BDTemporaryListItem>
    {
        public ExternalInformationList()
        {
        }

        public ExternalInformationList(IDocument parent, string name = null) : base(parent, name)
        {
        }
    }
}
