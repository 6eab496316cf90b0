using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Basic.UserDB.Organizacijos
{
    public class Balance547Record : OrmEntityRow
    {
    }
}
