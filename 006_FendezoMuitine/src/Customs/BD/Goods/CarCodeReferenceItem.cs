using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.Goods
{
    /// <summary>
    /// A code picker of a car: its value is the code item it is made for, its description
    /// the text found on validation.
    /// </summary>
    public abstract class CarCodeReferenceItem : DocumentReferenceItem<string>
    {
        private readonly DocumentItem<string> code;

        protected CarCodeReferenceItem(IDocument parent, string name, DocumentItem<string> code, string descriptionName) : base(null, null, parent, name)
        {
            this.code = code;
            Description = new DocumentItem<string>(parent, descriptionName);
        }

        protected DocumentItem<string> Description { get; }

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
            Description.Value = DisplayText ?? string.Empty;
            return result;
        }
    }
}
