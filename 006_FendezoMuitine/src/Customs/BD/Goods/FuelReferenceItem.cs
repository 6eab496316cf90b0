using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.Goods
{
    /// <summary>
    /// The fuel picker of a car: its value is the fuel code (PrPap_K02), its description
    /// the text of the fuel found on validation.
    /// </summary>
    public class FuelReferenceItem : DocumentReferenceItem<string>
    {
        private readonly DocumentItem<string> code;

        public FuelReferenceItem(IDocument parent, string name, DocumentItem<string> code) : base(null, null, parent, name)
        {
            this.code = code;
            FuelDescription = new DocumentItem<string>(parent, nameof(FuelDescription));
        }

        public DocumentItem<string> FuelDescription { get; }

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
            FuelDescription.Value = DisplayText ?? string.Empty;
            return result;
        }
    }
}
