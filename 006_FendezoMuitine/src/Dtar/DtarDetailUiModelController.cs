/*
 * The controller for a DTAR goods line (DtarDetail); both constructors only hand their arguments
 * to the MuitineUiModelController base.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls;

namespace Fendezo.Muitine.Dtar
{
    /// <summary>
    /// Controls of a DTAR goods line.
    /// </summary>
    public class DtarDetailUiModelController : MuitineUiModelController<DtarDetail>
    {
        public DtarDetailUiModelController()
        {
        }

        public DtarDetailUiModelController(Factory factory, IOrmDataRow dataSource)
            : base(factory, dataSource)
        {
        }
    }
}
