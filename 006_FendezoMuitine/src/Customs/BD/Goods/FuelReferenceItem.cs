using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.Goods
{
    /// <summary>
    /// The fuel picker of a car: its value is the fuel code (PrPap_K02), its description
    /// the text of the fuel found on validation.
    /// </summary>
    public class FuelReferenceItem : CarCodeReferenceItem
    {
        public FuelReferenceItem(IDocument parent, string name, DocumentItem<string> code) : base(parent, name, code, nameof(FuelDescription))
        {
        }

        public DocumentItem<string> FuelDescription => Description;
    }
}
