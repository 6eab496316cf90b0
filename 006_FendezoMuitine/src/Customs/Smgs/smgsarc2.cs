using Fendezo.Muitine.Core.Orm;
using System.ComponentModel.DataAnnotations;

namespace Fendezo.Muitine.Customs.Smgs
{
    /// <summary>
    /// The goods rows of the SMGS archive, by note (SMGS_ID) and row number.
    /// </summary>
    public class smgsarc2 : OrmEntityRow
    {
        [Key]
        public int SMGS_ID { get; set; }

        [Key]
        public int EIL_NR { get; set; }

        public string SXX { get; set; }

        public string S09 { get; set; }

        public string S10 { get; set; }

        public string S11 { get; set; }

        public string S12 { get; set; }

        public string S13 { get; set; }

        public string S32 { get; set; }
    }
}
