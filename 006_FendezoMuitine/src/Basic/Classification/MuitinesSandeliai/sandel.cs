using System.ComponentModel.DataAnnotations;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Basic.Classification.MuitinesSandeliai
{
    public class sandel : ClassificationOrmEntityRow
    {
        [Key]
        public string kodas { get; set; }

        public string pavad { get; set; }

        public string adres { get; set; }

        public string zyme { get; set; }

        public string rejk { get; set; }

        public string pastab { get; set; }

        /// <summary>
        /// Names of the table's columns, for the code that names a column by nameof.
        /// </summary>
        public enum Fields
        {
            kodas,
            pavad
        }
    }
}
