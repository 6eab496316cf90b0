/*
 * Adds a "T5" node under the given root, titled by the same localized key, holding one
 * PildymasT5ParametersPageData page once Populate runs.
 */
namespace Fendezo.Muitine.Customs.Module
{
    using Fendezo.Klevas.Core.Parameters;

    public class CustomsModuleT5ParametersTree : ParametersModuleTree
    {
        public CustomsModuleT5ParametersTree(ParametersModuleTree rootNode) : base(rootNode, "T5", Fendezo.Klevas.Lang.GetString("T5"))
        {
        }

        protected override void Populate()
        {
            AddPage(new PildymasT5ParametersPageData(this));
        }
    }
}
