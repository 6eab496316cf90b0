/*
 * Node keyed "SMGS" under the supplied parameters root, titled by that key's localized text;
 * populating it adds one PildymasSMGSParametersPageData page that receives this node.
 */
namespace Fendezo.Muitine.Customs.Module
{
    using Fendezo.Klevas.Core.Parameters;

    public class CustomsModuleSMGSParametersTree : ParametersModuleTree
    {
        public CustomsModuleSMGSParametersTree(ParametersModuleTree rootNode) : base(rootNode, "SMGS", Fendezo.Klevas.Lang.GetString("SMGS"))
        {
        }

        protected override void Populate()
        {
            AddPage(new PildymasSMGSParametersPageData(this));
        }
    }
}
