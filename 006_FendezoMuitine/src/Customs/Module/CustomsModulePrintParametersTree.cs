/*
 * Parameters tree node under the given root whose key is "SpausdinimoParametrai" but whose title
 * comes from the different key "SpausdinimoParametrai2"; Populate adds one
 * PrintingParametersPageData page.
 */
namespace Fendezo.Muitine.Customs.Module
{
    using Fendezo.Klevas.Core.Parameters;

    public class CustomsModulePrintParametersTree : ParametersModuleTree
    {
        public CustomsModulePrintParametersTree(ParametersModuleTree rootNode) : base(rootNode, "SpausdinimoParametrai", Fendezo.Klevas.Lang.GetString("SpausdinimoParametrai2"))
        {
        }

        protected override void Populate()
        {
            AddPage(new PrintingParametersPageData(this));
        }
    }
}
