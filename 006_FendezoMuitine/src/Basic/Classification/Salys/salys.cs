using System.ComponentModel.DataAnnotations;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Basic.Classification.Salys
{
    public class salys : ClassificationOrmEntityRow
    {
        [Key]
        public string kodas { get; set; }

        public string pavad { get; set; }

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
