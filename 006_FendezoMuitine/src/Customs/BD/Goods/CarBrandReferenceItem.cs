using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.Goods
{
    /// <summary>
    /// The car brand picker of a car: its value is the brand code (PrPap_K01), its description
    /// the text of the brand found on validation.
    /// </summary>
    public class CarBrandReferenceItem : DocumentReferenceItem<string>
    {
        private readonly DocumentItem<string> code;

        public CarBrandReferenceItem(IDocument parent, string name, DocumentItem<string> code) : base(null, null, parent, name)
        {
            this.code = code;
            CarBrandDescription = new DocumentItem<string>(parent, nameof(CarBrandDescription));
        }

        public DocumentItem<string> CarBrandDescription { get; }

        protected override string GetValue()
        {
            return code.Value;
        }

        protected override void SetValue(string newValue)
        {
            code.Value = newValue;
        }

        public override DocumentValidationResults Validate()
        {
            var result = base.Validate();
            CarBrandDescription.Value = DisplayText ?? string.Empty;
            return result;
        }
    }
}
