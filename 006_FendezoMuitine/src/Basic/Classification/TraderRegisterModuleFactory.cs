using Alranix.Muitine.Core.Application;
using Fendezo.Muitine.Core.Application;

namespace Fendezo.Muitine.Basic.Classification
{
    /// <summary>
    /// Commands of the authorized consignor register module; it opens the register's windows.
    /// </summary>
    public class TraderRegisterModuleFactory : ModelCommandsFactory
    {
        public TraderRegisterModuleFactory(MuitineModulesController modules)
            : base(modules)
        {
        }
    }
}
