/*
 * Node "MtVeiklosAts" under the given parameters root, titled from the localized string of that
 * key; Populate gives it one page, PildymasMtAtsParametersPageData, built with this node.
 */
namespace Fendezo.Muitine.Customs.Module
{
    using Fendezo.Klevas.Core.Parameters;

    public class CustomsModuleMtAtsParametersTree : ParametersModuleTree
    {
        public CustomsModuleMtAtsParametersTree(ParametersModuleTree rootNode) : base(rootNode, "MtVeiklosAts", Fendezo.Klevas.Lang.GetString("MtVeiklosAts"))
        {
        }

        protected override void Populate()
        {
            AddPage(new PildymasMtAtsParametersPageData(this));
        }
    }
}
