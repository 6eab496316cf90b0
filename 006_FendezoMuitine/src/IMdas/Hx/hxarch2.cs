/*
 * An ORM row for one goods item of an archived declaration, with the exporter's identity copied
 * alongside the goods values.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.IMdas.Hx
{
    /// <summary>
    /// The goods items of the declarations in hxarch1 (id is the declaration's id).
    /// </summary>
    public class hxarch2 : OrmEntityRow
    {
        /// <summary>
        /// idhr is the key and the database assigns it. id is not a key, so many rows may carry the
        /// same declaration id.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int idhr { get; set; }

        public int id { get; set; }

        public int goodsItemNumber { get; set; }

        public string referenceNumberUCR { get; set; }

        public decimal supplementaryUnits { get; set; }

        public decimal grossMass { get; set; }

        public decimal netMass { get; set; }

        public string descriptionOfGoods { get; set; }

        public string commodityCode { get; set; }

        /// <summary>
        /// The exporter is stored flat, as an identification number and a name, not as a nested
        /// group.
        /// </summary>
        public string exporter_identificationNumber { get; set; }

        public string exporter_name { get; set; }
    }
}
