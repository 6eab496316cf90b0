using System.ComponentModel.DataAnnotations;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Basic.Kpn
{
    /// <summary>
    /// A row of the combined nomenclature. ident2 is the record's place in the hierarchy: every
    /// record under it has an ident2 that begins with it; lygis is its level, 1 at the top.
    /// </summary>
    public class KpnBase : OrmEntityRow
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
