using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Customs.ATR
{
    public class atr_arc2 : OrmEntityRow
    {
    }
}
