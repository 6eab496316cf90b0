using Fendezo.Muitine.Basic.Classification;

namespace Fendezo.Muitine.Basic.Classification.ValiutuKursai
{
    public class valiuta : ClassificationOrmEntityRow
    {
        public decimal kursaseur { get; set; }

        public bool IsRateEditMode { get; set; }
    }
}
