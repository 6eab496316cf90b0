using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Customs.BD
{
    public class NewMdas : OrmEntityRow
    {
        public string DivLrn { get; set; }

        public bool LBruto { get; set; }

        public bool LPlanExit { get; set; }

        public bool LPlombos { get; set; }

        public bool LSarasas { get; set; }

        public string QerType { get; set; }
    }
}
