using System;
using System.ComponentModel.DataAnnotations;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Klevas.Core.Attributes;
using Fendezo.Muitine.Customs.Smgs;

namespace Fendezo.Muitine.Customs.BD.Archive
{
    [Record(Favorites = true)]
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

        public string d011 { get; set; }

        public string d013 { get; set; }

        public string d02afull { get; set; }

        public string d02k { get; set; }

        public string d02pfull { get; set; }

        public string d02r { get; set; }

        public string d032 { get; set; }

        public string d05 { get; set; }

        public string d06 { get; set; }

        public string d08afull { get; set; }

        public string d08k { get; set; }

        public string d08pfull { get; set; }

        public string d08r { get; set; }

        public string d14a1 { get; set; }

        public string d14k { get; set; }

        public string d14l { get; set; }

        public string d14p1 { get; set; }

        public string d14r { get; set; }

        public string d18t { get; set; }

        public string d21t { get; set; }

        public string d3711 { get; set; }

        public string d37full { get; set; }

        public string d48n { get; set; }

        public string d48s { get; set; }

        public string d50afull { get; set; }

        public string d50k { get; set; }

        public string d50pfull { get; set; }

        public string d50r { get; set; }

        public string d54at { get; set; }

        /// <summary>
        /// The row is a BDK one (the BDK archive), and the declaration's kind (6 the temporary
        /// storage archive, 9 the CLE one, the rest the BD one).
        /// </summary>
        public bool bdk_poz { get; set; }

        public int ds4 { get; set; }

        public string bdown { get; set; }

        public string ypat_apl { get; set; }

        /// <summary>
        /// When the declaration was made, and the term of its temporary storage.
        /// </summary>
        public DateTime? bdda { get; set; }

        public DateTime? l0dda { get; set; }

        /// <summary>
        /// Every stored box of the header and the rows of its lists (JSON), as the declaration
        /// reads them back.
        /// </summary>
        public string duomenys { get; set; }

        /// <summary>
        /// The declaration goes with its goods rows (arch_02).
        /// </summary>
        public override void Delete()
        {
            base.Delete();
            var goods = DocumentRowMapper.ReadGoods<arch_02>(EnvironmentCore, nameof(arch_02.d07), d07, nameof(arch_02.id));
            goods.Clear();
            goods.Save();
        }
    }
}
