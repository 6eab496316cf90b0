using System.ComponentModel.DataAnnotations;

namespace Fendezo.Muitine.Basic.Classification
{
    /// <summary>
    /// A carrier of the DTAR register: its code and name.
    /// </summary>
    public class DtarTraders : ClassificationOrmEntityRow
    {
        [Key]
        public string Code { get; set; }

        public string Name { get; set; }
    }
}
