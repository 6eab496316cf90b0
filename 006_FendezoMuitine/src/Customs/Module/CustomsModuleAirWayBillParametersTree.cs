/*
 * Adds the "AirWayBill" node under the given root; populating it adds one filling page whose
 * parent is this node.
 */
using Fendezo.Klevas.Core.Parameters;
using System.Text;
using Lang = Fendezo.Klevas.Lang;

namespace Fendezo.Muitine.Customs.Module
{
	public class CustomsModuleAirWayBillParametersTree : ParametersModuleTree
    {
		public CustomsModuleAirWayBillParametersTree(ParametersModuleTree rootNode)
			: base(rootNode, "AirWayBill",Lang.GetString("AirWayBill")) { }

		protected override void Populate()
		{

			AddPage(new PildymasAirParametersPageData(this));
		}

	}
}
