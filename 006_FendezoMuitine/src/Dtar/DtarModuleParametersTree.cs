/*
 * Adds a "DTParametrai" node to the parameters tree with a localized caption; Populate fills it
 * with one main Dtar parameters page.
 */
using Fendezo.Klevas.Core.Parameters;

namespace Fendezo.Muitine.Dtar
{
    public class DtarModuleParametersTree : ParametersModuleTree
    {
        public DtarModuleParametersTree(ParametersModuleTree rootNode) : base(rootNode, "DTParametrai", Klevas.Lang.GetString("DeklarantoTvarkomiApskaitosRegistrai"))
        {
        }

        protected override void Populate()
        {
            base.AddPage(new MainDtarParametersPageData(this));
        }
    }
}
