using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.Goods.vdbis
{
    public class VdbisMifGroup : BdGoodGroup
    {
        public VdbisMifGroup()
        {
            GoodSeries = new DocumentItem<string>(this, nameof(GoodSeries));
            V11AV = new DocumentItem<decimal>(this, nameof(V11AV));
            V12_L = new DocumentItem<decimal>(this, nameof(V12_L));
            V17IKI = new DocumentItem<string>(this, nameof(V17IKI));
            V18_L = new DocumentItem<decimal>(this, nameof(V18_L));
            V19IKI = new DocumentItem<string>(this, nameof(V19IKI));
            V21KIT = new DocumentItem<string>(this, nameof(V21KIT));
            V23_L = new DocumentItem<decimal>(this, nameof(V23_L));
            V24_L = new DocumentItem<decimal>(this, nameof(V24_L));
        }

        public VdbisMifGroup(IDocument parent) : base(parent)
        {
            GoodSeries = new DocumentItem<string>(this, nameof(GoodSeries));
            V11AV = new DocumentItem<decimal>(this, nameof(V11AV));
            V12_L = new DocumentItem<decimal>(this, nameof(V12_L));
            V17IKI = new DocumentItem<string>(this, nameof(V17IKI));
            V18_L = new DocumentItem<decimal>(this, nameof(V18_L));
            V19IKI = new DocumentItem<string>(this, nameof(V19IKI));
            V21KIT = new DocumentItem<string>(this, nameof(V21KIT));
            V23_L = new DocumentItem<decimal>(this, nameof(V23_L));
            V24_L = new DocumentItem<decimal>(this, nameof(V24_L));
        }

        public DocumentItem<string> GoodSeries { get; }

        public DocumentItem<decimal> V11AV { get; }

        public DocumentItem<decimal> V12_L { get; }

        public DocumentItem<string> V17IKI { get; }

        public DocumentItem<decimal> V18_L { get; }

        public DocumentItem<string> V19IKI { get; }

        public DocumentItem<string> V21KIT { get; }

        public DocumentItem<decimal> V23_L { get; }

        public DocumentItem<decimal> V24_L { get; }
    }
}
