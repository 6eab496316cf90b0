/*
 * Builds a parameters page, keyed "BdParametrai" like the tree that adds it, that shows six
 * boolean settings of the customs module as user controls.
 */
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Parameters;
using System;
using System.Text;
using Lang = Fendezo.Klevas.Lang;

namespace Fendezo.Muitine.Customs.Module

{
	public class CheckParametersPageData : ParametersPageData
	{
		CustomsModule module;

		public CheckParametersPageData() { }

		public CheckParametersPageData(ParametersModuleTree rootNode)
			: base(rootNode, Klevas.Core.Application.UiSystem.Instance.Factory, MuitineApplication.Environment.CustomsModule, "BdParametrai", Lang.GetString("ParamTikrinimas"))
		{
			// Module is set by the base constructor; the as cast gives null instead of throwing
			// when that object is not a CustomsModule.
			module = Module as CustomsModule;
		}

		/// <summary>
		/// Adds one control per bool parameter of the module, in this order, each labelled with a
		/// localized string from Lang.
		/// </summary>
		protected override void DefineUserParameters(ParametersPageMemberCollection page)
		{
			page.Add(new ParameterValueUiModelControl<bool>(Factory, module._l47_chk, Lang.GetString("T47Mokescius")));
			page.Add(new ParameterValueUiModelControl<bool>(Factory, module._l40_chk, Lang.GetString("T40Atitikimas")));
			page.Add(new ParameterValueUiModelControl<bool>(Factory, module._lA_chk, Lang.GetString("ANumerioIlgis")));
			page.Add(new ParameterValueUiModelControl<bool>(Factory, module._l31_Kontchk, Lang.GetString("T31Numerius")));
			page.Add(new ParameterValueUiModelControl<bool>(Factory, module._l01_kontr, Lang.GetString("PateiktiTirgaliojimoData")));
			page.Add(new ParameterValueUiModelControl<bool>(Factory, module._send_mdas_chk, Lang.GetString("PrasytiPatvirtinimoSiunciant")));
		}

		/// <summary>
		/// Server and supervisor sections stay empty, so this page has only user-level controls.
		/// </summary>
		protected override void DefineServerParameters(ParametersPageMemberCollection page)
		{ }

		protected override void DefineSupervisorParameters(ParametersPageMemberCollection page)
		{ }
	}
}
