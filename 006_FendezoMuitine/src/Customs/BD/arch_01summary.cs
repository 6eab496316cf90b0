/*
 * ORM row of four decimal duty values keyed by the d07 string.
 */
using System.ComponentModel.DataAnnotations;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Customs.Bd
{
    /// <summary>
    /// The duty totals of an archived declaration.
    /// </summary>
    public class arch_01summary : OrmEntityRow
    {
        /// <summary>
        /// Key marks d07 as the entity's primary key, so there is one summary per value.
        /// </summary>
        [Key]
        public string d07 { get; set; }

        public decimal CustomsDutyValue { get; set; }

        public decimal ExciseDutyValue { get; set; }

        public decimal VatDutyValue { get; set; }

        public decimal AllDutyValue { get; set; }
    }
}
