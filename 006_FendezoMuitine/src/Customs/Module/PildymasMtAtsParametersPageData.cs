/*
 * Builds the "MtVeiklosAts" parameters page. Its user section has three separator-headed groups
 * (BD, BDK, T5), each pairing an Int32 checkbox with a text parameter. The text parameters are
 * added with a null caption and a null control factory. On refresh, each text parameter is made
 * editable only when its checkbox parameter equals 1. The checkbox values themselves are left
 * unchanged. The server and supervisor sections are empty.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Parameters;
using System;
using System.Linq.Expressions;

using Fendezo.Muitine.Core.Parameters;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Application;

namespace Fendezo.Muitine.Customs.Module
{
	#region Klevas
	/// <remarks/>
	public class PildymasMtAtsParametersPageData: ParametersPageData
	{
		/// <summary>
		/// Typed view of Module. It stays null after the parameterless constructor.
		/// </summary>
		private CustomsModule module;
		
		#region Constructors
		/// <remarks/>
		public PildymasMtAtsParametersPageData()
		{ }
		
		/// <remarks/>
		public PildymasMtAtsParametersPageData(ParametersModuleTree rootNode)
			: base(rootNode, UiSystem.Instance.Factory, MuitineApplication.Environment.CustomsModule, "MtVeiklosAts", Lang.GetString("Pildymas"))
		{
			// The `as` cast yields null instead of throwing when the environment's module is not a
			// CustomsModule.
			module = Module as CustomsModule;
		}
		
		#endregion
		
		/// <remarks/>
		protected override void DefineUserParameters(ParametersPageMemberCollection page)
		{
      //Atskyrimas
      page.Add(new ParameterPageSeparator(Lang.GetString("BDNustatymai"), 2));	// BD nustatymai

      // Chk_bd controls, through RefreshUserParameters, whether Txt_bd on the next line can be
      // edited.
      page.Add(new ParameterValueUiModelControl<Int32>(Factory, (ParameterEngineCore<Int32>)module.Chk_bd, Lang.GetString("ItrauktiNr"), () => Factory.UserInterface.CheckBoxes.CheckBox, true, 0, 0, false, 0) { HasCaption = true });
      // Added with a null caption and a null control factory, unlike the checkbox above it.
      page.Add(new ParameterValueUiModelControl<String>(Factory, (ParameterEngineCore<String>)module.Txt_bd, null, null, true, 0, 0, false, 0) { });
      
      //Atskyrimas
      page.Add(new ParameterPageSeparator(Lang.GetString("BDKNustatymai"), 2));	// BDK nustatymai
       
      // BDK pair; it follows the same enabling rule as the BD pair.
      page.Add(new ParameterValueUiModelControl<Int32>(Factory, (ParameterEngineCore<Int32>)module.Chk_bdk, Lang.GetString("ItrauktiBdkNr"), () => Factory.UserInterface.CheckBoxes.CheckBox, true, 0, 0, false, 0) { HasCaption = true });
      page.Add(new ParameterValueUiModelControl<String>(Factory, (ParameterEngineCore<String>)module.Txt_bdk, null, null, true, 0, 0, false, 0) { });

      //Atskyrimas
      page.Add(new ParameterPageSeparator(Lang.GetString("T5Nustatymai"), 2));	// T5 nustatymai

      // T5 pair; it follows the same enabling rule as the BD pair.
      page.Add(new ParameterValueUiModelControl<Int32>(Factory, (ParameterEngineCore<Int32>)module.Chk_t5, Lang.GetString("ItrauktiT5Nr"), () => Factory.UserInterface.CheckBoxes.CheckBox, true, 0, 0, false, 0) { HasCaption = true });
      page.Add(new ParameterValueUiModelControl<String>(Factory, (ParameterEngineCore<String>)module.Txt_t5, null, null, true, 0, 0, false, 0) { });

    } // of DefineUserParameters
		
		/// <remarks/>
		protected override void DefineServerParameters(ParametersPageMemberCollection page)
		{ } // of DefineServerParameters
		
		/// <remarks/>
		protected override void DefineSupervisorParameters(ParametersPageMemberCollection page)
		{ } // of DefineSupervisorParameters
		
		protected override void RefreshUserParameters(ParametersPageMemberCollection page)
		{

     // Runs the base refresh before the enabled states below are set.
     base.RefreshUserParameters(page);

     // Worked example: Chk_bd = 1 enables Txt_bd, while 0 or any other value disables it. This is
     // the reverse of the authorization page, where 1 disables the paired text box.
     Int32 radioValueBd = GetValue(module.Chk_bd);
     if (radioValueBd == 1)
     {
        page.ExecuteValueMember(module.Txt_bd, item => item.Enabled = true);
     }
     else
        page.ExecuteValueMember(module.Txt_bd, item => item.Enabled = false);

     // Same rule for BDK: only the value 1 enables Txt_bd.
     Int32 radioValueBdk = GetValue(module.Chk_bdk);
     if (radioValueBdk == 1)
     {
         page.ExecuteValueMember(module.Txt_bdk, item => item.Enabled = true);
     }
     else
         page.ExecuteValueMember(module.Txt_bdk, item => item.Enabled = false);

     // Same rule for T5. For example, 2 leaves Txt_t5 disabled, and the value is not rewritten.
     Int32 radioValueT5 = GetValue(module.Chk_t5);
     if (radioValueT5 == 1)
     {
         page.ExecuteValueMember(module.Txt_t5, item => item.Enabled = true);
     }
     else
         page.ExecuteValueMember(module.Txt_t5, item => item.Enabled = false);
    } // of RefreshUserParameters
		#endregion
	} // of PildymasMtAtsParametersPageData
} // of namespace Module
