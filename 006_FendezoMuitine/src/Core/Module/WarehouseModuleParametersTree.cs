using Fendezo.Klevas.Core.Parameters;
using Fendezo.Muitine.Customs.Module;
using Fendezo.Muitine.Warehouse.Module;

namespace Fendezo.Muitine.Core.Module
{
    /// <summary>
    /// Settings tree node of the warehouse module: filling, the warehouses and the inspection.
    /// </summary>
    public class WarehouseModuleParametersTree : ParametersModuleTree
    {
        public WarehouseModuleParametersTree(ParametersModuleTree rootNode) : base(rootNode, "SandelioParam", Klevas.Lang.GetString("SandelioParam"))
        {
        }

        protected override void Populate()
        {
            AddPage(new PildymasWarehouseParametersPageData(this));
            AddPage(new WarehousesParametersPageData(this));
            AddPage(new InspectionParametersPageData(this));
        }
    }
}
