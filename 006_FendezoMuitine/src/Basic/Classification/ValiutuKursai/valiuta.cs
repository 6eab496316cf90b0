/*
 * Classification row keyed by kodas, with pavad, kursaseur and an optional data date. When it is
 * saved in rate-edit mode, it stamps red_usr before the base update writes the row.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Fendezo.Muitine.Basic.Classification;

namespace Fendezo.Muitine.Basic.Classification.ValiutuKursai
{
    public class valiuta : ClassificationOrmEntityRow
    {
        [Key]
        public string kodas { get; set; }

        public string pavad { get; set; }

        public decimal kursaseur { get; set; }

        public System.DateTime? data { get; set; }

        /// <summary>
        /// "T" when the user edited the rate.
        /// </summary>
        public string red_usr { get; set; }

        /// <summary>
        /// NotMapped keeps IsRateEditMode out of the table; it only decides the stamp in
        /// UpdateDatabase.
        /// </summary>
        [NotMapped]
        public bool IsRateEditMode { get; set; }

        public override void UpdateDatabase()
        {
            // red_usr is never cleared here, so once stamped it stays "T" through later saves made
            // outside edit mode.
            if (IsRateEditMode) red_usr = "T";
            base.UpdateDatabase();
        }
    }
}
