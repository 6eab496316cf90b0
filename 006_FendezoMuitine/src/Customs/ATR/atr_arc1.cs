using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Customs.ATR
{
    public class atr_arc1 : OrmEntityRow
    {
    }
}
