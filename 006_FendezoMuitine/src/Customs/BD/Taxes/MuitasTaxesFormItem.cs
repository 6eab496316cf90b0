using System.Collections.Generic;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Customs.BD.Taxes
{
    /// <summary>
    /// One duty option: its preference, description, formula and tax components.
    /// </summary>
    public class MuitasTaxesFormItem : OrmEntityRow
    {
        public int Preferencija { get; set; }

        public string Description { get; set; }

        public string Formule { get; set; }

        public List<MuitasTaxesComponent> Components { get; } = new List<MuitasTaxesComponent>();

        /// <summary>
        /// The options list this option belongs to.
        /// </summary>
        public MuitasTaxesFormData TaxesData { get; set; }

        public MuitasTaxesRestrictions Restrictions { get; } = new MuitasTaxesRestrictions();
    }
}
