using Fendezo.Muitine.Core.Orm;
using System;
using System.ComponentModel.DataAnnotations;

namespace Fendezo.Muitine.Customs.Cmr
{
    /// <summary>
    /// The goods rows of the CMR archive, by document (SPEC_KODAS) and row number.
    /// </summary>
    public class cmr_arc2 : OrmEntityRow
    {
        [Key]
        public string SPEC_KODAS { get; set; }

        [Key]
        public int SEQNUMBER { get; set; }

        public string EilNr { get; set; }

        public string C06K { get; set; }

        public string C10S { get; set; }

        public decimal C11BR { get; set; }

        public decimal C12T { get; set; }
    }
}
