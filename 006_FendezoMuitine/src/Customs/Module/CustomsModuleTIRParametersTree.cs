/*
 * Adds a node keyed "CARNET" under the given root; populating it adds one TIR filling page whose
 * parent is this node.
 */
using Fendezo.Klevas.Core.Parameters;
using System.Text;
using Lang = Fendezo.Klevas.Lang;

namespace Fendezo.Muitine.Customs.Module
{
	public class CustomsModuleTIRParametersTree : ParametersModuleTree
	{
		public CustomsModuleTIRParametersTree(ParametersModuleTree rootNode)
			: base(rootNode, "CARNET", Lang.GetString("CARNET")) { }

		protected override void Populate()
		{

			AddPage(new PildymasTIRParametersPageData(this));
		}

	}
}
