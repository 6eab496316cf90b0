using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Customs.BD.Taxes
{
    public class MuitasTaxesFormItem : OrmEntityRow
    {
    }
}
