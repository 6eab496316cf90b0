namespace Fendezo.Muitine.Basic.UserDB.Organizacijos
{
    public class orgadek : UserDBOrmEntityRow
    {
    }
}
