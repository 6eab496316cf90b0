/*
 * Adds the "PazymaSaskaita" node under the given root, titled by the localized text of the same
 * key; its Populate adds a single PildymasPazymaParametersPageData page for this node.
 */
namespace Fendezo.Muitine.Customs.Module
{
    using Fendezo.Klevas.Core.Parameters;

    public class CustomsModulePazymaParametersTree : ParametersModuleTree
    {
        public CustomsModulePazymaParametersTree(ParametersModuleTree rootNode) : base(rootNode, "PazymaSaskaita", Fendezo.Klevas.Lang.GetString("PazymaSaskaita"))
        {
        }

        protected override void Populate()
        {
            AddPage(new PildymasPazymaParametersPageData(this));
        }
    }
}
