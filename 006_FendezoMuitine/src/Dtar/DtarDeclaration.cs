using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Dtar
{
    public class DtarDeclaration : OrmEntityRow
    {
    }
}
