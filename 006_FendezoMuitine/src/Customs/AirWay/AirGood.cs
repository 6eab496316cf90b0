/*
 * Builds one goods line of the air document from nine child groups, each created with this good as
 * parent so their items sit below it.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.AirWay
{
    public class AirGood : DocumentGroup
    {
        public AirGood() : this(null)
        {
        }

        public AirGood(IDocument parent) : base(parent)
        {
            // All nine groups are created up front, so none of these get-only properties is null
            // after construction.
            Vt_Nr = new Vt_NrGroup(this);
            BSvoris = new BSvorisGroup(this);
            MtVnt = new MtVntGroup(this);
            MTipas = new MTipasGroup(this);
            PrNr = new PrNrGroup(this);
            MSvoris = new MSvorisGroup(this);
            Tarifas = new TarifasGroup(this);
            Viso = new VisoGroup(this);
            PraPras = new PraPrasGroup(this);
        }

        public Vt_NrGroup Vt_Nr { get; }

        public BSvorisGroup BSvoris { get; }

        public MtVntGroup MtVnt { get; }

        public MTipasGroup MTipas { get; }

        public PrNrGroup PrNr { get; }

        public MSvorisGroup MSvoris { get; }

        public TarifasGroup Tarifas { get; }

        public VisoGroup Viso { get; }

        public PraPrasGroup PraPras { get; }
    }
}
