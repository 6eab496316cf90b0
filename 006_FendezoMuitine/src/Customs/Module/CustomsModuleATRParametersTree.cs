/*
 * Adds the "ATR" node under the given root; populating it adds one filling page whose parent is
 * this node.
 */
using Fendezo.Klevas.Core.Parameters;
using System.Text;
using Lang = Fendezo.Klevas.Lang;

namespace Fendezo.Muitine.Customs.Module
{
	public class CustomsModuleATRParametersTree : ParametersModuleTree
	{
		public CustomsModuleATRParametersTree(ParametersModuleTree rootNode)
			: base(rootNode, "ATR", Lang.GetString("ATR")) { }

		protected override void Populate()
		{

			AddPage(new PildymasATRParametersPageData(this));
		}

	}
}
