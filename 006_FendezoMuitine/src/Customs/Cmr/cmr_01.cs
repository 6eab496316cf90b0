using Fendezo.Muitine.Core.Orm;
using System.ComponentModel.DataAnnotations;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class cmr_01 : OrmEntityRow
    {
        /// <summary>
        /// The note's identity, the key the PPM list opens it by.
        /// </summary>
        [Key]
        public string spec_kodas { get; set; }
    }
}
