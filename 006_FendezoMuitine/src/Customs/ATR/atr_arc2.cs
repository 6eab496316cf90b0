using Fendezo.Muitine.Core.Orm;
using System;
using System.ComponentModel.DataAnnotations;

namespace Fendezo.Muitine.Customs.ATR
{
    /// <summary>
    /// The goods rows of the A.TR archive, by document (ATR_ID) and row number.
    /// </summary>
    public class atr_arc2 : OrmEntityRow
    {
        [Key]
        public int ATR_ID { get; set; }

        [Key]
        public int EIL_NR { get; set; }

        public string A09N { get; set; }

        public string A10P { get; set; }

        public string A11B { get; set; }
    }
}
