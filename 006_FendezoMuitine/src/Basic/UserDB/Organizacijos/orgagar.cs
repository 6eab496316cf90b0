using Fendezo.Muitine.Basic.UserDB;

namespace Fendezo.Muitine.Basic.UserDB.Organizacijos
{
    public class orgagar : UserDBOrmEntityRow
    {
    }
}
