/*
 * Lists the goods rows (ie07_2) of an arrival in a grid where rows cannot be added or removed. A
 * new arrival gets an empty entity and is not queried. Otherwise, the rows whose HeadId equals the
 * arrival's Id are loaded. Creating, deleting and cloning records are all turned off.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.TraderRegister.IE07;

namespace Fendezo.Muitine.Core.Messages
{
    /// <summary>
    /// The goods items of an arrival (IE07).
    /// </summary>
    public class IE072ListUiModelDescriptor : UiModelListDescriptor<ie07_2>
    {
        public IE072ListUiModelDescriptor(ie07_1 arrival)
            : base(arrival.IsNew ? new OrmEntity<ie07_2>()
                : new OrmEntityRow().GetList<ie07_2>(MuitineApplication.Environment, new Expression().Eq(nameof(ie07_2.HeadId), arrival.Id)))
        {
            CanCreateNewRecord = false;
            CanDeleteRecord = false;
            CanCloneRecord = false;
        }
    }
}
