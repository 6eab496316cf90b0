/*
 * Classification row keyed by kodas, with pavad and pavfu texts. StatisticsOfDetail.Unit refers to
 * these rows by kodas.
 */
using System.ComponentModel.DataAnnotations;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Basic.Classification.MatavimoVienetai
{
    public class matvien : ClassificationOrmEntityRow
    {
        [Key]
        public string kodas { get; set; }

        public string pavad { get; set; }

        public string pavfu { get; set; }
    }
}
