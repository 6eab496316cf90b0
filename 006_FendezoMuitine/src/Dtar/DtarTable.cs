using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Dtar
{
    /// <summary>
    /// A row of the DTAR register (declarations and goods lines of a shipment).
    /// </summary>
    public abstract class DtarTable : OrmEntityRow
    {
        /// <summary>
        /// Reads the row's values again from its table.
        /// </summary>
        public void Reload()
        {
            var row = LoadFromDatabaseClean(mode);
            if (row != null)
                FillFrom(row);
        }
    }
}
