/*
 * Adds the "BdkParametrai" node under the given root and populates it with five pages in a fixed
 * order.
 */
using Fendezo.Klevas.Core.Parameters;
using System.Text;
using Lang = Fendezo.Klevas.Lang;

namespace Fendezo.Muitine.Customs.Module
{
	public class CustomsModuleBdkParametersTree : ParametersModuleTree
	{
		public CustomsModuleBdkParametersTree(ParametersModuleTree rootNode)
			: base(rootNode, "BdkParametrai", Lang.GetString("BdkParametrai")) { }

		/// <summary>
		/// Unlike the BdParametrai node, nothing here is conditional: all five pages are added
		/// every time Populate runs.
		/// </summary>
		protected override void Populate()
		{

			AddPage(new PildymasBDKParametersPageData(this));
			AddPage(new NumerisParametersPageData(this));
			AddPage(new MDFPPMParametersPageData(this));
			AddPage(new LangeliaiBDKParametersPageData(this));
			AddPage(new SablonasBDKParametersPageData(this));


		}

	}
}
