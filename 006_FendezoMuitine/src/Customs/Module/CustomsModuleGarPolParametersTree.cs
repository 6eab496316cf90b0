/*
 * Child node of the parameters tree under the supplied root, keyed "PolisasVG" with the same key's
 * localized text as title; Populate adds one page, PildymasGarPolParametersPageData.
 */
namespace Fendezo.Muitine.Customs.Module
{
    using Fendezo.Klevas.Core.Parameters;

    public class CustomsModuleGarPolParametersTree : ParametersModuleTree
    {
        public CustomsModuleGarPolParametersTree(ParametersModuleTree rootNode) : base(rootNode, "PolisasVG", Fendezo.Klevas.Lang.GetString("PolisasVG"))
        {
        }

        protected override void Populate()
        {
            AddPage(new PildymasGarPolParametersPageData(this));
        }
    }
}
