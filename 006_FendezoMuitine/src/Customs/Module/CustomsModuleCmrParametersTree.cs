/*
 * Adds a parameters tree node under the given root, keyed "CMRVaztarastis" and titled by the
 * localized text of that key; Populate gives it one PildymasCMRParametersPageData page built with
 * this node.
 */
namespace Fendezo.Muitine.Customs.Module
{
    using Fendezo.Klevas.Core.Parameters;

    public class CustomsModuleCmrParametersTree : ParametersModuleTree
    {
        public CustomsModuleCmrParametersTree(ParametersModuleTree rootNode) : base(rootNode, "CMRVaztarastis", Fendezo.Klevas.Lang.GetString("CMRVaztarastis"))
        {
        }

        protected override void Populate()
        {
            AddPage(new PildymasCMRParametersPageData(this));
        }
    }
}
