/*
 * Declares a list of records that raises events when it is filled, cleared or changed item by
 * item. It can also copy, reorder, filter and extend itself, so list views stay in step with it.
 */
using System.Collections;

namespace Fendezo.Klevas.Core.Orm
{
    /// <summary>
    /// A list of rows that tells its views about changes.
    /// </summary>
    public interface IOrmActionCollection : IList
    {
        event ListPopulateDelegate ListUpdated;

        event ItemEditDelegate ItemAdded;

        event ItemEditDelegate ItemChanged;

        event ItemEditDelegate ItemRemoved;

        event ListPopulateDelegate ListCleared;

        void OnInfoChange(object sender);

        void FillFrom(IOrmActionCollection source);

        string GetSpecifiedPath();

        void Move(int index, object item);

        IOrmActionCollection GetFilteredData(OrmDataFilter filter);

        object CreateAndAddNewRecord();
    }
}
