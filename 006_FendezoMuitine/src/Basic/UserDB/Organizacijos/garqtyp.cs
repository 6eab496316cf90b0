using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Basic.UserDB.Organizacijos
{
    public class garqtyp : OrmEntityRow
    {
    }
}
