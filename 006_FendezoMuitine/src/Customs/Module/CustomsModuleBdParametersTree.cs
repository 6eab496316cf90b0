/*
 * Adds the "BdParametrai" node under the given root and populates it with its pages in a fixed
 * order, each built with this node as parent.
 */
using Fendezo.Klevas.Core.Parameters;
using System;
using System.Text;
using Lang = Fendezo.Klevas.Lang;

using Fendezo.Muitine.Core.Application;


namespace Fendezo.Muitine.Customs.Module
{
	public class CustomsModuleBdParametersTree : ParametersModuleTree
	{
		public CustomsModuleBdParametersTree(ParametersModuleTree rootNode)
			: base(rootNode, "BdParametrai", Lang.GetString("BdParametrai")) { }

		protected override void Populate()
		{

			AddPage(new PildymasParametersPageData(this));
			AddPage(new SkaiciavimasParametersPageData(this));
			AddPage(new CheckParametersPageData(this));
			AddPage(new TipasParametersPageData(this));
			AddPage(new LangeliaiParametersPageData(this));
			AddPage(new SablonasParametersPageData(this));
			// The Emv page appears only if the EmvModule is active when Populate runs; otherwise
			// the Kiti page follows the Sablonas page directly.
			if ( MuitineApplication.Environment.EmvModule.IsActive )
				AddPage(new EmvParametersPageData(this));
			AddPage(new KitiParametersPageData(this));
			AddPage(new LamantinasParametersPageData(this));

		}

	}
}
