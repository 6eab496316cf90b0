using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Customs.BD.Archive
{
    /// <summary>
    /// The goods lines of the archived declarations (d07 is the declaration's arch_01 row), with
    /// the boxes the archive lists show.
    /// </summary>
    public class arch_02 : OrmEntityRow
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int id { get; set; }

        public string d07 { get; set; }

        public string d311r { get; set; }

        public string d311ra { get; set; }

        public string d311vs { get; set; }

        public string d312pfull { get; set; }

        public string d321 { get; set; }

        public string d33 { get; set; }

        public string d332 { get; set; }

        public string d34a { get; set; }

        public decimal d35 { get; set; }

        public string d36 { get; set; }

        public string d372 { get; set; }

        public decimal d38 { get; set; }

        public string d40full { get; set; }

        public string d41k { get; set; }

        public string d41vfull { get; set; }

        public decimal d42 { get; set; }

        public decimal d46 { get; set; }

        public string iskr_vie { get; set; }

        public string pakr_vie { get; set; }

        /// <summary>
        /// Every stored box of the good and the rows of its lists (JSON).
        /// </summary>
        public string duomenys { get; set; }
    }
}
