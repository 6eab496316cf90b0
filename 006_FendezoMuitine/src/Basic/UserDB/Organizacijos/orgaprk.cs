using Fendezo.Muitine.Basic.UserDB;

namespace Fendezo.Muitine.Basic.UserDB.Organizacijos
{
    public class orgaprk : UserDBOrmEntityRow
    {
        public string kodas { get; set; }
    }
}
