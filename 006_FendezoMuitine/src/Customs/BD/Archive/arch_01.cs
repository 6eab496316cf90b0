using System;
using System.ComponentModel.DataAnnotations;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Customs.BD.Archive
{
    public class arch_01 : OrmEntityRow
    {
        /// <summary>
        /// The declaration's own number (box D07); the goods rows (arch_02) and summaries point at it.
        /// </summary>
        [Key]
        public string d07 { get; set; }

        public string d001 { get; set; }

        public string drn1 { get; set; }

        public string drn2 { get; set; }

        public string nctsrn { get; set; }

        public string regnum { get; set; }

        public string l0an { get; set; }

        public DateTime l0ad { get; set; }

        public DateTime d50d { get; set; }

        public DateTime d54d { get; set; }

        public DateTime pran_data { get; set; }

        public string pran_laik { get; set; }

        public string cbukle { get; set; }

        public string pastab { get; set; }
    }
}
