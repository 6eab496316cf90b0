/*
 * Hangs a "DeBdParametrai" node, titled by the localized string of that key, under the given root;
 * Populate fills it with one SablonasGermanParametersPageData page that receives this node.
 */
namespace Fendezo.Muitine.Customs.Module
{
    using Fendezo.Klevas.Core.Parameters;

    public class CustomsModuleGermanBdParametersTree : ParametersModuleTree
    {
        public CustomsModuleGermanBdParametersTree(ParametersModuleTree rootNode) : base(rootNode, "DeBdParametrai", Fendezo.Klevas.Lang.GetString("DeBdParametrai"))
        {
        }

        protected override void Populate()
        {
            AddPage(new SablonasGermanParametersPageData(this));
        }
    }
}
