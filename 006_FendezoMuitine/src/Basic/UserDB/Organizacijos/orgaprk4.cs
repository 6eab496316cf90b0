/*
 * A UserDB row keyed by the text kodas, with a pavad text column.
 */
using System.ComponentModel.DataAnnotations;
using Fendezo.Muitine.Basic.UserDB;

namespace Fendezo.Muitine.Basic.UserDB.Organizacijos
{
    public class orgaprk4 : UserDBOrmEntityRow
    {
        [Key]
        public string kodas { get; set; }

        public string pavad { get; set; }
    }
}
