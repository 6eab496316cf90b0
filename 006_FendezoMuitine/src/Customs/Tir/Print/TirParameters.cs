using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Tir.Print
{
    public class TirParameters : DocumentGroup
    {
        public TirParameters()
        {
            Tit06S = new DocumentItem<string>(this, nameof(Tit06S));
            Tit07S1 = new DocumentItem<string>(this, nameof(Tit07S1));
            Tit07S2 = new DocumentItem<string>(this, nameof(Tit07S2));
            Tit08N = new DocumentItem<string>(this, nameof(Tit08N));
            Tit09N = new DocumentItem<string>(this, nameof(Tit09N));
            Tit10N = new DocumentItem<string>(this, nameof(Tit10N));
            Tit11P1 = new DocumentItem<string>(this, nameof(Tit11P1));
            Tit11P2 = new DocumentItem<string>(this, nameof(Tit11P2));
        }

        public TirParameters(IDocument parent) : base(parent)
        {
            Tit06S = new DocumentItem<string>(this, nameof(Tit06S));
            Tit07S1 = new DocumentItem<string>(this, nameof(Tit07S1));
            Tit07S2 = new DocumentItem<string>(this, nameof(Tit07S2));
            Tit08N = new DocumentItem<string>(this, nameof(Tit08N));
            Tit09N = new DocumentItem<string>(this, nameof(Tit09N));
            Tit10N = new DocumentItem<string>(this, nameof(Tit10N));
            Tit11P1 = new DocumentItem<string>(this, nameof(Tit11P1));
            Tit11P2 = new DocumentItem<string>(this, nameof(Tit11P2));
        }

        public DocumentItem<string> Tit06S { get; }

        public DocumentItem<string> Tit07S1 { get; }

        public DocumentItem<string> Tit07S2 { get; }

        public DocumentItem<string> Tit08N { get; }

        public DocumentItem<string> Tit09N { get; }

        public DocumentItem<string> Tit10N { get; }

        public DocumentItem<string> Tit11P1 { get; }

        public DocumentItem<string> Tit11P2 { get; }
    }
}
