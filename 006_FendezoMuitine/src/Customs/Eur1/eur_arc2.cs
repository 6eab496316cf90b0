using Fendezo.Muitine.Core.Orm;
using System;
using System.ComponentModel.DataAnnotations;

namespace Fendezo.Muitine.Customs.EUR1
{
    /// <summary>
    /// The goods rows of the EUR.1 archive, by document (EUR1_ID) and row number.
    /// </summary>
    public class eur_arc2 : OrmEntityRow
    {
        [Key]
        public int EUR1_ID { get; set; }

        [Key]
        public int EIL_NR { get; set; }

        public string E08P { get; set; }

        public string E09B { get; set; }

        public string E10S { get; set; }
    }
}
