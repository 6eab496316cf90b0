using System.ComponentModel.DataAnnotations;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Basic.Classification.MuitinesIstaigos
{
    public class postai : ClassificationOrmEntityRow
    {
        [Key]
        public string kodas { get; set; }

        public string kod_tr { get; set; }

        public string pavad { get; set; }

        public string adres { get; set; }

        public string salis { get; set; }

        /// <summary>
        /// The text a picker shows for the office: its name.
        /// </summary>
        public string Value => pavad;
    }
}
