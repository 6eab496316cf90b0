using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD
{
    public class Eur1Parameters : DocumentGroup
    {
        public Eur1Parameters()
        {
            Eur02S = new DocumentItem<string>(this, nameof(Eur02S));
        }

        public Eur1Parameters(IDocument parent) : base(parent)
        {
            Eur02S = new DocumentItem<string>(this, nameof(Eur02S));
        }

        public DocumentItem<string> Eur02S { get; }
    }
}
