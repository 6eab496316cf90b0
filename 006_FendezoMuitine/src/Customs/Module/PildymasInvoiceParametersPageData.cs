/*
 * Builds the "SaskaitaInvoice" parameters page, which holds print settings. It has a font picker,
 * three Boolean checkboxes for the second name line and for rounding of item and total sums, and a
 * currency-code picker. The currency picker is built from the currency classification through the
 * CurrencyRecord reference. The server and supervisor sections are empty, and the refresh only
 * runs the base behaviour.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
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
  public class PildymasInvoiceParametersPageData : ParametersPageData
  {
    /// <summary>
    /// Typed view of Module. It is set only by the tree constructor and stays null after the
    /// parameterless constructor.
    /// </summary>
    private CustomsModule module;

    #region Constructors

    /// <remarks/>
    public PildymasInvoiceParametersPageData()
    { }

    /// <remarks/>
    public PildymasInvoiceParametersPageData(ParametersModuleTree rootNode)
      : base(rootNode, UiSystem.Instance.Factory, MuitineApplication.Environment.CustomsModule, "SaskaitaInvoice", Lang.GetString("Pildymas"))
    {
      module = Module as CustomsModule;
    }

    #endregion

    /// <remarks/>
    protected override void DefineUserParameters(ParametersPageMemberCollection page)
    {
      // Atskyrimas
      page.Add(new ParameterPageSeparator(Lang.GetString("PildymasSpausdinimas"), 1));	// Parametrai skirti spausdinimui
      // Unlike the authorization page's fixed two-item list, the font choice here comes from the
      // library's FontUiModelPicker.
      page.Add(new ParameterValueUiModelControl<String>(Factory, (ParameterEngineCore<String>)module.INV_FontName, Lang.GetString("Sriftas"), () => GetPickerBindableControl(GetFontPicker()), false, 0, 0, false, 0));
      page.Add(new ParameterValueUiModelControl<Boolean>(Factory, (ParameterEngineCore<Boolean>)module.INV_PrkTextMore, Lang.GetString("PildytiPav2Eil"), () => Factory.UserInterface.CheckBoxes.CheckBox, false, 0, 0, false, 0) { HasCaption = true });
      page.Add(new ParameterValueUiModelControl<Boolean>(Factory, (ParameterEngineCore<Boolean>)module.INV_SumApval, Lang.GetString("PrekiuSumuApvalinimas"), () => Factory.UserInterface.CheckBoxes.CheckBox, false, 0, 0, false, 0) { HasCaption = true });
      page.Add(new ParameterValueUiModelControl<Boolean>(Factory, (ParameterEngineCore<Boolean>)module.INV_BSumApval, Lang.GetString("BendrosSumosApvalinimas"), () => Factory.UserInterface.CheckBoxes.CheckBox, false, 0, 0, false, 0) { HasCaption = true });
      
      // Binds the default currency code INV_DefValKod to the classification picker built in
      // GetLCurrencyPicker.
      page.Add(new ParameterValueUiModelControl<String>(Factory, (ParameterEngineCore<String>)module.INV_DefValKod, Lang.GetString("IrasytiValiuta"), () => GetPickerBindableControl(GetLCurrencyPicker()), true, 50, 0, false, 0));

    } // of DefineUserParameters

    /// <summary>
    /// Creates the reference to the currency classification on first read, keyed on the "kodas"
    /// field with "valiuta" as the last name argument.
    /// </summary>
    public DocumentReferenceItem<String> CurrencyRecord
    {
      get
      {
        if (currencyRecordField == null)
          currencyRecordField = new DocumentReferenceItem<String>(typeof(Muitine.Basic.Classification.ValiutuKursai.valiuta), "kodas", null, "", this, "valiuta", null);
        return currencyRecordField;
      }

      set
      {
        currencyRecordField = value;
      }
    }
    private DocumentReferenceItem<String> currencyRecordField = null;

    private UiModelPickerDescriptor GetLCurrencyPicker()
    {
      // Every picker build replaces the stored reference with a new one that names "pavad" instead
      // of "valiuta". After this, the getter returns this replacement.
      CurrencyRecord = new DocumentReferenceItem<String>(typeof(Muitine.Basic.Classification.ValiutuKursai.valiuta), "kodas", null, "", this, "pavad", null);
      // The picker edits through an upper-case text box, so typed codes appear in capitals.
      var picker = new Muitine.Basic.Classification.ClassificationUiModelPickerDescriptor(CurrencyRecord, () => Factory.UserInterface.TextBoxes.UpperCaseTextBox, null);
      // Both pickers in this class are initialized with the page's Factory before they are
      // returned.
      picker.Initialize(Factory);
      return picker;
    }

    private UiModelPickerDescriptor GetFontPicker()
    {
      var picker = new Fendezo.Klevas.Core.Query.FontUiModelPicker();
      picker.Initialize(Factory);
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
      // Adds no dependent enabling rules; only the base refresh runs.
      base.RefreshUserParameters(page);
    } // of RefreshUserParameters

    #endregion
  } // of PildymasInvoiceParametersPageData
} // of namespace Module
