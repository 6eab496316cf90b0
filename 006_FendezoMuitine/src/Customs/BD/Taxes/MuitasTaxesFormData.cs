using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Customs.BD.Taxes
{
    /// <summary>
    /// The duty options found for a goods item: the user picks one of Items (ActiveRow).
    /// </summary>
    public class MuitasTaxesFormData : OrmEntityRow
    {
        public OrmEntity<MuitasTaxesFormItem> Items { get; } = new OrmEntity<MuitasTaxesFormItem>();

        public MuitasTaxesFormItem ActiveRow { get; set; }

        /// <summary>
        /// Restrictions that hold for every option.
        /// </summary>
        public MuitasTaxesRestrictions Restrictions { get; } = new MuitasTaxesRestrictions();
    }
}
