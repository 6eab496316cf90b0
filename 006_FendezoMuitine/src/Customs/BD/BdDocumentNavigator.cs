using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD
{
    public class BdDocumentNavigator : DocumentGroup
    {
        public BdDocumentNavigator()
        {
        }

        public BdDocumentNavigator(IDocument parent) : base(parent)
        {
        }

        public bool IsGoodsCountJustChanged { get; set; }
    }
}
