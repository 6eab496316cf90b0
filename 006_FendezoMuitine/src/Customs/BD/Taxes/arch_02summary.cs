using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Customs.BD.Taxes
{
    /// <summary>
    /// The taxes totals of one goods item of a declaration (guid, d321, d07).
    /// </summary>
    public class arch_02summary : OrmEntityRow
    {
        public string Guid { get; set; }

        public int d321 { get; set; }

        public string d07 { get; set; }

        public string DutyTypes { get; set; }

        public decimal CustomsDutyValue { get; set; }

        public decimal ExciseDutyValue { get; set; }

        public decimal VatDutyValue { get; set; }

        public decimal AllDutyValue { get; set; }
    }
}
