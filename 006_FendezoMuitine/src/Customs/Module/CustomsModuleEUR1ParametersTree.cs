/*
 * Adds the "EUR1" node under the given root; populating it adds one filling page whose parent is
 * this node.
 */
using Fendezo.Klevas.Core.Parameters;
using System.Text;
using Lang = Fendezo.Klevas.Lang;

namespace Fendezo.Muitine.Customs.Module
{
	public class CustomsModuleEUR1ParametersTree : ParametersModuleTree
	{
		public CustomsModuleEUR1ParametersTree(ParametersModuleTree rootNode)
			: base(rootNode, "EUR1", Lang.GetString("EUR1")) { }

		protected override void Populate()
		{

			AddPage(new PildymasEUR1ParametersPageData(this));
		}

	}
}
