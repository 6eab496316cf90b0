/*
 * Registers the "VertesDeklaracija" node under the given root with its localized title of the same
 * key; Populate adds one LangeliaiVDParametersPageData page built with this node.
 */
namespace Fendezo.Muitine.Customs.Module
{
    using Fendezo.Klevas.Core.Parameters;

    public class CustomsModuleVdParametersTree : ParametersModuleTree
    {
        public CustomsModuleVdParametersTree(ParametersModuleTree rootNode) : base(rootNode, "VertesDeklaracija", Fendezo.Klevas.Lang.GetString("VertesDeklaracija"))
        {
        }

        protected override void Populate()
        {
            AddPage(new LangeliaiVDParametersPageData(this));
        }
    }
}
