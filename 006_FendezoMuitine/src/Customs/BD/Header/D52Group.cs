using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class D52Group : DocumentGroup
    {
        public D52Group()
        {
            D52G = new DocumentItem<string>(this, nameof(D52G));
            D52N = new DocumentItem<string>(this, nameof(D52N));
            D52NC_PK = new DocumentItem<string>(this, nameof(D52NC_PK));
            D52NC_RN = new DocumentItem<string>(this, nameof(D52NC_RN));
            D52P = new DocumentItem<string>(this, nameof(D52P));
        }

        public D52Group(IDocument parent) : base(parent)
        {
            D52G = new DocumentItem<string>(this, nameof(D52G));
            D52N = new DocumentItem<string>(this, nameof(D52N));
            D52NC_PK = new DocumentItem<string>(this, nameof(D52NC_PK));
            D52NC_RN = new DocumentItem<string>(this, nameof(D52NC_RN));
            D52P = new DocumentItem<string>(this, nameof(D52P));
        }

        public DocumentItem<string> D52G { get; }

        public DocumentItem<string> D52N { get; }

        public DocumentItem<string> D52NC_PK { get; }

        public DocumentItem<string> D52NC_RN { get; }

        public DocumentItem<string> D52P { get; }
    }
}
