using Fendezo.Muitine.Core.Orm;
using System;
using System.ComponentModel.DataAnnotations;

namespace Fendezo.Muitine.Customs.Tir
{
    /// <summary>
    /// The goods rows of the TIR archive, by document (TIR_ID) and row number.
    /// </summary>
    public class tir_arc2 : OrmEntityRow
    {
        [Key]
        public int TIR_ID { get; set; }

        [Key]
        public int EIL_NR { get; set; }

        public string T09 { get; set; }

        public string T10 { get; set; }

        public decimal T11 { get; set; }

        public string T16 { get; set; }
    }
}
