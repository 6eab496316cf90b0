/*
 * A UserDB row keyed by the text kodas, with a FullDescription text column.
 */
using System.ComponentModel.DataAnnotations;
using Fendezo.Muitine.Basic.UserDB;

namespace Fendezo.Muitine.Basic.UserDB.Organizacijos
{
    public class orgaprk : UserDBOrmEntityRow
    {
        [Key]
        public string kodas { get; set; }

        public string FullDescription { get; set; }
    }
}
