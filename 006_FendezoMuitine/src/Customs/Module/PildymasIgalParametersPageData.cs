/*
 * Builds the "Igaliojimas" parameters page of the customs module. Its user section has four
 * separator-headed groups: two checkbox and text-box pairs, a caption with a three-choice list
 * picker, and a font picker for printing. The server and supervisor sections stay empty. On each
 * refresh, after the base refresh, each checkbox value decides whether its paired text box is
 * editable, and the checkbox parameter is written back as either 1 or 2.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Klevas.Core.Utilities;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

using Fendezo.Muitine.Core.Parameters;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Application;

namespace Fendezo.Muitine.Customs.Module
{
  #region Klevas

  /// <remarks/>
  public class PildymasIgalParametersPageData : ParametersPageData
  {
    /// <summary>
    /// Typed view of the base class's Module. It is set only by the tree constructor and stays null
    /// after the parameterless one.
    /// </summary>
    private CustomsModule module;

    #region Constructors

    /// <remarks/>
    public PildymasIgalParametersPageData()
    { }

    /// <remarks/>
    public PildymasIgalParametersPageData(ParametersModuleTree rootNode)
      : base(rootNode, UiSystem.Instance.Factory, MuitineApplication.Environment.CustomsModule, "Igaliojimas", Lang.GetString("Pildymas"))
    {
      // The `as` cast yields null rather than throwing when Module is not a CustomsModule.
      module = Module as CustomsModule;
    }

    #endregion

    /// <remarks/>
    protected override void DefineUserParameters(ParametersPageMemberCollection page)
    {
      // Atskyrimas
      page.Add(new ParameterPageSeparator(Lang.GetString("ReiksmesNutylejima"), 1));	// Reikšmės nutylėjimai

      // Atskyrimas
      page.Add(new ParameterPageSeparator(Lang.GetString("IgaliojamaFirma"), 1));	// Įgaliojama įmonė
      
      // Binds the Int32 parameter Iga_IgaFirm_T to a checkbox. RefreshUserParameters reads its
      // value to enable or disable the text box added on the next line.
      page.Add(new ParameterValueUiModelControl<Int32>(Factory, (ParameterEngineCore<Int32>)module.Iga_IgaFirm_T, Lang.GetString("IsBD14"), () => Factory.UserInterface.CheckBoxes.CheckBox, true, 0, 0, false, 0) { HasCaption = true });
      page.Add(new ParameterValueUiModelControl<String>(Factory, (ParameterEngineCore<String>)module.Iga_IgaFirm_P, Lang.GetString("nurodyta"), () => Factory.UserInterface.TextBoxes.TextBox, true, 0, 0, false, 0) { HasCaption = true });
      // Atskyrimas
      page.Add(new ParameterPageSeparator(Lang.GetString("IgaliojamasDarbuotojas"), 1));	// Įgaliojamas darbuotojas
      // Same pairing as the company group, for the employee parameters Iga_IgaDarb_T and
      // Iga_IgaDarb_P.
      page.Add(new ParameterValueUiModelControl<Int32>(Factory, (ParameterEngineCore<Int32>)module.Iga_IgaDarb_T, Lang.GetString("IsBD54"), () => Factory.UserInterface.CheckBoxes.CheckBox, true, 0, 0, false, 0) { HasCaption = true });
      page.Add(new ParameterValueUiModelControl<String>(Factory, (ParameterEngineCore<String>)module.Iga_IgaDarb_P, Lang.GetString("nurodomasGalininko"), () => Factory.UserInterface.TextBoxes.TextBox, true, 0, 0, false, 0) { HasCaption = true });
      
      // Atskyrimas
      page.Add(new ParameterPageSeparator(Lang.GetString("AptarnaujamasAsmuo"), 2));	// Aptarnaujamas asmuo
      // Shows Lbl018 through a caption text box instead of a plain editable text box.
      page.Add(new ParameterValueUiModelControl<String>(Factory, (ParameterEngineCore<String>)module.Lbl018, Lang.GetString("IgaliojimasPagalBD"), () => Factory.UserInterface.TextBoxes.CaptionTextBox, false, 0, 0, false, 0) { });
      // Has no caption of its own. The list picker limits Iga_AptFirm_T to the keys 1, 2 and 3
      // built in GetListPicker.
      page.Add(new ParameterValueUiModelControl<Int32>(Factory, (ParameterEngineCore<Int32>)module.Iga_AptFirm_T, null, () => GetPickerBindableControl(GetListPicker()), false, 0, 0, false, 0));

      // Atskyrimas
      page.Add(new ParameterPageSeparator(Lang.GetString("PildymasSpausdinimas"), 1));	// Parametrai skirti spausdinimui
      // The stored font name is the picker key ("ARIAL" or "TIMES"), not the longer text the user
      // sees.
      page.Add(new ParameterValueUiModelControl<String>(Factory, (ParameterEngineCore<String>)module.ATR_FontName, Lang.GetString("SriftasRusu"), () => GetPickerBindableControl(GetFontPicker()), false, 0, 0, false, 0));

    } // of DefineUserParameters

    /// <summary>
    /// Builds a new picker on every call. Each item's text is a lambda, so Lang looks up the label
    /// when it is displayed rather than when the list is built.
    /// </summary>
    private UiModelPickerDescriptor GetListPicker()
    {
      var enumItemsList = new List<EnumerationItem>();
      enumItemsList.Add(new EnumerationItem(1, (sender) => Lang.GetString("Is2Langelio")));//Is2Langelio
      enumItemsList.Add(new EnumerationItem(2, (sender) => Lang.GetString("Is8Langelio")));
      enumItemsList.Add(new EnumerationItem(3, (sender) => Lang.GetString("Is50Langelio")));
      var picker = new Fendezo.Klevas.Core.Controls.ComboBoxControl.EnumComboBoxUiModelPicker(enumItemsList);
      return picker;
    }

    /// <summary>
    /// Keys and display texts differ. For example, choosing "TIMES NEW ROMAN" stores "TIMES" in
    /// ATR_FontName.
    /// </summary>
    private UiModelPickerDescriptor GetFontPicker()
    {
      var enumItemsList = new List<EnumerationItem>();
      enumItemsList.Add(new EnumerationItem("ARIAL", (sender) => "ARIAL"));
      enumItemsList.Add(new EnumerationItem("TIMES", (sender) => "TIMES NEW ROMAN"));
      var picker = new Fendezo.Klevas.Core.Controls.ComboBoxControl.EnumComboBoxUiModelPicker(enumItemsList);
      return picker;
    }

    /// <remarks/>
    protected override void DefineServerParameters(ParametersPageMemberCollection page)
    { } // of DefineServerParameters

    /// <remarks/>
    protected override void DefineSupervisorParameters(ParametersPageMemberCollection page)
    { } // of DefineSupervisorParameters

    protected override void RefreshUserParameters(ParametersPageMemberCollection page)
    {
      // Runs the base refresh first, so the enable and disable steps below are applied after it.
      base.RefreshUserParameters(page);
      // Worked example: value 1 disables Iga_IgaFirm_P and leaves the parameter at 1. Value 0, 2
      // or anything else enables the text box and sets the parameter to 2.
      Int32 radioValue = GetValue(module.Iga_IgaFirm_T);
      if (radioValue == 1)
      {
      page.ExecuteValueMember(module.Iga_IgaFirm_P, item => item.Enabled = false);
      // Writing the value back means every value other than 1 is replaced by 2 on each refresh.
      module.Iga_IgaFirm_T.Value = 1;
      }
      else
      {
         page.ExecuteValueMember(module.Iga_IgaFirm_P, item => item.Enabled = true);
         module.Iga_IgaFirm_T.Value = 2;
      }

      // Same rule for the employee pair. For example, 1 makes Iga_IgaDarb_P read-only, and 5
      // becomes 2 with the text box enabled.
      Int32 radioValueDarb = GetValue(module.Iga_IgaDarb_T);
      if (radioValueDarb == 1)
      {
         page.ExecuteValueMember(module.Iga_IgaDarb_P, item => item.Enabled = false);
         module.Iga_IgaDarb_T.Value = 1;
      }
      else
      {
         page.ExecuteValueMember(module.Iga_IgaDarb_P, item => item.Enabled = true);
         module.Iga_IgaDarb_T.Value = 2;
      }
    } // of RefreshUserParameters

    #endregion
  } // of PildymasIgalParametersPageData
} // of namespace Module
