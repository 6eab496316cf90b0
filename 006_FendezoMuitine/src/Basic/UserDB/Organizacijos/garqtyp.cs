using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Basic.UserDB.Organizacijos
{
    /// <summary>
    /// A type of guarantee query (code and name).
    /// </summary>
    public class garqtyp : OrmEntityRow
    {
        public string kodas { get; set; }

        public string pavad { get; set; }
    }
}
