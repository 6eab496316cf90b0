/*
 * Defines the main-parameters node under the given root of the parameters tree, with its caption
 * taken from Lang, and fills it with three pages.
 */
using System.Text;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Parameters;

namespace Fendezo.Muitine.Core.Module
{
	/// <summary>
	/// Pagrindinių programos parametrų medis
	/// </summary>
	public class CoreModuleMainParametersTree : ParametersModuleTree
	{
		public CoreModuleMainParametersTree(ParametersModuleTree rootNode) : base(rootNode, "PagrindiniaiParametrai", Lang.GetString("PagrindiniaiParametrai"))
		{ }

		/// <summary>
		/// Prideda modulio parametrų puslapius
		/// </summary>
		protected override void Populate()
		{
			// The pages are added in this order: application, check, then internet parameters.
			AddPage(new ApplicationParametersPageData(this));
			AddPage(new CheckParametersPageData(this));
			AddPage(new InternetParametersPageData(this));
		}
	}
}
