/*
 * A UserDB row that adds no columns to UserDBOrmEntityRow.
 */
namespace Fendezo.Muitine.Basic.UserDB.Organizacijos
{
    public class orgauzs : UserDBOrmEntityRow
    {
    }
}
