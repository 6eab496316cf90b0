using Fendezo.Muitine.Core.Orm;
using System;
using System.ComponentModel.DataAnnotations;

namespace Fendezo.Muitine.Customs.AirWay
{
    /// <summary>
    /// The goods rows of the air waybill archive, by document (AIR_ID) and row number.
    /// </summary>
    public class air_arc2 : OrmEntityRow
    {
        [Key]
        public int AIR_ID { get; set; }

        [Key]
        public int EIL_NR { get; set; }

        public string PR_NR { get; set; }

        public decimal Vt_Nr { get; set; }

        public decimal BSvoris { get; set; }

        public string MtVnt { get; set; }

        public string MTipas { get; set; }

        public string MSvoris { get; set; }

        public string Tarifas { get; set; }

        public string Viso { get; set; }

        public string PraPras { get; set; }
    }
}
