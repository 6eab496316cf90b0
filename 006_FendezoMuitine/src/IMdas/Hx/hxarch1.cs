using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Klevas.Core.Attributes;

namespace Fendezo.Muitine.IMdas.Hx
{
    /// <summary>
    /// The archive of IMDAS declarations (H6, H7, ...; declarationType tells which): the columns
    /// the archive lists show.
    /// </summary>
    [Record(Favorites = true)]
    public class hxarch1 : OrmEntityRow
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int id { get; set; }

        public string declarationType { get; set; }

        public string lrn { get; set; }

        public string mrn { get; set; }

        public int status { get; set; }

        public string referenceNumberUCR { get; set; }

        public DateTime? preparationDateAndTime { get; set; }

        public string exporter_identificationNumber { get; set; }

        public string exporter_name { get; set; }

        public string exporter_streetAndNumber { get; set; }

        public string exporter_city { get; set; }

        public string exporter_country { get; set; }

        public string importer_identificationNumber { get; set; }

        public string importer_name { get; set; }

        public string importer_streetAndNumber { get; set; }

        public string importer_city { get; set; }

        public string importer_country { get; set; }

        /// <summary>
        /// Every stored box of the declaration and the rows of its lists (JSON), as it reads them back.
        /// </summary>
        public string duomenys { get; set; }
    }
}
