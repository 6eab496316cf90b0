using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Warehouse;

namespace Fendezo.Muitine.Basic.UserDB.Organizacijos
{
    /// <summary>
    /// The statistics controls of a warehouse goods line (total, balance or reserved figures).
    /// </summary>
    public class MsDetailStatisticsOfDetailControls<T> : StatisticsOfDetailControls<T> where T : IOrmDataRow, new()
    {
        public MsDetailStatisticsOfDetailControls(StatisticsOfDetail dataSource, MuitineUiModelController<T> controller)
            : base(dataSource, controller)
        {
        }
    }
}
