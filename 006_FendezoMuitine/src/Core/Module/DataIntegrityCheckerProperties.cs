using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Core.Module
{
    /// <summary>
    /// The data of the integrity check's form. Nothing of it is kept in the database.
    /// </summary>
    public class DataIntegrityCheckerProperties : OrmEntityRow
    {
        /// <summary>
        /// Nothing is saved: the form runs the check instead.
        /// </summary>
        public override void Save(bool fromCache)
        {
        }
    }
}
