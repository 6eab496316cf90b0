/*
 * Registers the "SaskaitaInvoice" node beneath the given root, with its title looked up by the
 * same key; populating it adds one PildymasInvoiceParametersPageData page tied to this node.
 */
namespace Fendezo.Muitine.Customs.Module
{
    using Fendezo.Klevas.Core.Parameters;

    public class CustomsModuleInvoiceParametersTree : ParametersModuleTree
    {
        public CustomsModuleInvoiceParametersTree(ParametersModuleTree rootNode) : base(rootNode, "SaskaitaInvoice", Fendezo.Klevas.Lang.GetString("SaskaitaInvoice"))
        {
        }

        protected override void Populate()
        {
            AddPage(new PildymasInvoiceParametersPageData(this));
        }
    }
}
