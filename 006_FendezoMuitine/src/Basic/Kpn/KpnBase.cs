using System.ComponentModel.DataAnnotations;
using Fendezo.Muitine.Basic.Classification;

namespace Fendezo.Muitine.Basic.Kpn
{
    /// <summary>
    /// A row of the combined nomenclature. ident2 is the record's place in the hierarchy: every
    /// record under it has an ident2 that begins with it; lygis is its level, 1 at the top.
    /// Its tables come with the classification, as the classifiers' do.
    /// </summary>
    public class KpnBase : ClassificationOrmEntityRow
    {
        public bool IsGood { get; set; }

        public string mtvnt1 { get; set; }

        public string ident { get; set; }

        [Key]
        public string ident2 { get; set; }

        public string kodas { get; set; }

        public string pavfu { get; set; }

        public int lygis { get; set; }

        public string mtvnt { get; set; }

        public string Description { get; set; }
    }
}
