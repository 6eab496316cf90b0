/*
 * Parameters tree node keyed "Igaliojimas" under the given root and titled by the same localized
 * key; its Populate adds one PildymasIgalParametersPageData page owned by this node.
 */
namespace Fendezo.Muitine.Customs.Module
{
    using Fendezo.Klevas.Core.Parameters;

    public class CustomsModuleIgalParametersTree : ParametersModuleTree
    {
        public CustomsModuleIgalParametersTree(ParametersModuleTree rootNode) : base(rootNode, "Igaliojimas", Fendezo.Klevas.Lang.GetString("Igaliojimas"))
        {
        }

        protected override void Populate()
        {
            AddPage(new PildymasIgalParametersPageData(this));
        }
    }
}
