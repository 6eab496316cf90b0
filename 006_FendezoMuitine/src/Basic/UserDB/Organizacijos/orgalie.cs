/*
 * A UserDB row with a single text column, pavad1, and no [Key] declared here.
 */
namespace Fendezo.Muitine.Basic.UserDB.Organizacijos
{
    public class orgalie : UserDBOrmEntityRow
    {
        public string pavad1 { get; set; }
    }
}
