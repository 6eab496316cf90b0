using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls;

namespace Fendezo.Muitine.Customs.BD.HeaderLists
{
    /// <summary>
    /// Controller of a seal row of the seals list.
    /// </summary>
    public class SealsUiModelController : MuitineUiModelController<SealInfo>
    {
        public SealsUiModelController()
        {
        }

        public SealsUiModelController(Factory factory, IOrmDataRow dataSource) : base(factory, dataSource as SealInfo)
        {
        }
    }
}
