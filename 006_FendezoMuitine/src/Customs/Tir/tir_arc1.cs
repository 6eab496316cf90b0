using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Customs.Tir
{
    public class tir_arc1 : OrmEntityRow
    {
    }
}
