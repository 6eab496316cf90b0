using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.Goods
{
    /// <summary>
    /// The car brand picker of a car: its value is the brand code (PrPap_K01), its description
    /// the text of the brand found on validation.
    /// </summary>
    public class CarBrandReferenceItem : CarCodeReferenceItem
    {
        public CarBrandReferenceItem(IDocument parent, string name, DocumentItem<string> code) : base(parent, name, code, nameof(CarBrandDescription))
        {
        }

        public DocumentItem<string> CarBrandDescription => Description;
    }
}
