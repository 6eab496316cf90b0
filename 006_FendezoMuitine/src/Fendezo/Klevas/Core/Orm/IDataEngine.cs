using Fendezo.Klevas.Core.Controls.Grid;

namespace Fendezo.Klevas.Core.Orm
{
    /// <summary>
    /// Reads the rows of one row class for a list.
    /// </summary>
    public interface IDataEngine
    {
        OrmEntityRowCore GetItemByIdentity(object identity, DocumentEngineMode mode, AdditionalValuesSetDelegate setAdditionalValuesFunction);

        OrmEntityRowCore GetRecord(Expression filter, DocumentEngineMode mode, AdditionalValuesSetDelegate setAdditionalValuesFunction);
    }
}
