/*
 * Builds the general parameters page of the core module, adding user-level members bound to module
 * parameter values as checkboxes, pickers and hand-built containers. DefineUserParameters
 * registers members, many through factory lambdas that build their controls later.
 * GetOrgaliePicker stores its descriptor in pickerModel, which GetTextControl reads for initial
 * text and OnPickerChange reads to refresh control2, so the picker has to be built before the text
 * control. The package-mode checkbox built in a custom control is kept in separate and read again
 * by AdditionalSaveAction. RefreshUserParameters switches the organization picker on or off from
 * the print-details checkbox.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using ComboBoxControl = Fendezo.Klevas.Core.Controls.ComboBoxControl;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Basic.UserDB.Organizacijos;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Application.Registration;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Parameters;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Fendezo.Muitine.Core.Module
{
  public class ApplicationParametersPageData : ParametersPageData
	{
    private CoreModule module;
    
		/// <summary>
		/// Package-mode checkbox, assigned only when the custom control lambda runs;
		/// AdditionalSaveAction casts its BindValue to bool.
		/// </summary>
		private IUiBindableControl separate;
    private IUiContainer container;
    private IUiControl control1;
    private IUiControl control2;
    /// <summary>
    /// Assigned by GetOrgaliePicker on each call and shared with GetTextControl and OnPickerChange.
    /// </summary>
    private ClassificationUiModelPickerDescriptor pickerModel;
    private DocumentReferenceItem<string> orgaRecordField = null;

    public ApplicationParametersPageData() : base()
    {
    }

    /// <summary>
    /// Registers the page under the key "PagrindiniaiParametrai" for the core module; the cast uses
    /// "as", so module is null if the base Module is not a CoreModule.
    /// </summary>
    public ApplicationParametersPageData(ParametersModuleTree rootNode) : base(rootNode, UiSystem.Instance.Factory, MuitineApplication.Environment.CoreModule, "PagrindiniaiParametrai", Lang.GetString("Bendri"))
    {
      this.module = this.Module as CoreModule;
    }
    
    protected override void DefineUserParameters(ParametersPageMemberCollection page)
    {
      
      page.Add(new ParameterValueUiModelControl<bool>(Factory, this.module.CloseBeforeNew, Lang.GetString("KuriantNaujaUzdaryti"), new Func<IUiBindableControl>(() => Factory.UserInterface.CheckBoxes.CheckBox), false) { HasCaption = true });
      page.Add(new ParameterValueUiModelControl<bool>(Factory, this.module.OnStartupOpenArch, Lang.GetString("AtidarytiBD"), new Func<IUiBindableControl>(() => Factory.UserInterface.CheckBoxes.CheckBox), false) { HasCaption = true });
      page.Add(new ParameterValueUiModelControl<bool>(Factory, this.module.OnStartupCloseTabs, Lang.GetString("CloseTabsOnStartup"), new Func<IUiBindableControl>(() => Factory.UserInterface.CheckBoxes.CheckBox), false) { HasCaption = true });
      page.Add(new ParameterPageCustomControl(() =>
      {
        IUiInputContainer container = Factory.UserInterface.Containers.InputContainer;

        (container as IUiControl).AutoSize = false;
        container.Initialize(1, 2);

        this.separate = Factory.UserInterface.CheckBoxes.CheckBox;
        // Binds by property name, so the checkbox writes straight into the module's IsPackageMode.
        this.separate.SetBinding(this.module, "IsPackageMode");
        this.separate.Caption = Lang.GetString("FormuojamiDRinkiniai");
        /// pakeiciant galima nurodyti perkrovima
        this.separate.ValueChangedEvent += sender =>
        {
          // Any change of the value, in either direction, flags the parameters page as needing an
          // application restart.
          page.ParametersPage.MustRestart = true;
        };

        container.AddControl(this.separate);
        return container;
      }));

      // SPAUSDINIMAS
      page.Add(new ParameterPageSeparator("", 3));

      page.Add(new ParameterValueUiModelControl<bool>(Factory, module._PrnRekvizit2Sara, Lang.GetString("SpausdintiRekvizitus"), new Func<IUiBindableControl>(() => Factory.UserInterface.CheckBoxes.CheckBox), true) { HasCaption = true });
      // Organization code picker with its caption hidden; it is shown right under the
      // print-details checkbox, whose state RefreshUserParameters uses to enable it.
      page.Add(new ParameterValueUiModelControl<string>(Factory, module._PrnRekvizitOfOrg, Lang.GetString(""), new Func<IUiBindableControl>(() => GetPickerBindableControl(GetOrgaliePicker())), true, 100) { HasCaption = false });
      page.Add(new ParameterPageCustomControl(() =>
      {
        return GetTextControl();
      }));
      page.Add(new ParameterPageSeparator(null, 1));


      // Multiuser settings appear only for administrators running a server or unlimited server
      // licence.
      if (MuitineApplication.Environment.IsAdministrator && Utilities.InList(MuitineApplication.Environment.LicenceManager.LicenceType, LicenceTypes.Edition_Server, LicenceTypes.Edition_ServerUnlimited))
      {
        page.Add(new ParameterPageSeparator(Lang.GetString("MultiuserSettings"), 1));
        page.Add(new ParameterValueUiModelControl<bool>(Factory, module.DeleteAdminOnly, Lang.GetString("DeleteAminOnly"), new Func<IUiBindableControl>(() => Factory.UserInterface.CheckBoxes.CheckBox), false) { HasCaption = true });
        page.Add(new ParameterPageSeparator(null, 1));
        // Stores an int chosen from the three locking modes defined in GetModePicker.
        page.Add(new ParameterValueUiModelControl<int>(Factory, module.LockingModeInt, Lang.GetString("DocumentLockingMode"), new Func<IUiBindableControl>(() => GetPickerBindableControl(GetModePicker())), false, 300));
      }

      page.Add(new ParameterPageSeparator(Lang.GetString("Katalogai"), 1));
      page.Add(new ParameterValueUiModelControl<string>(Factory, (module.Environment as MuitineEnvironment).CustomsModule.DefaultPrintFolder, Lang.GetString("PdfSaveFolder"), new Func<IUiBindableControl>(() => Factory.UserInterface.FilePickers.FolderNameTextBox), false, 500));
      page.Add(new ParameterPageCustomControl(() => GetWorkingFoldersContainer()));
    }

    /// <summary>
    /// Maps stored integers 0, 1 and 2 to localized locking-mode captions in a combo box.
    /// </summary>
    private UiModelPickerDescriptor GetModePicker()
    {
      List<EnumerationItem> items = new List<EnumerationItem>();
      items.Add(new EnumerationItem(0, (sender) => Lang.GetString("LockingOwner")));
      items.Add(new EnumerationItem(1, (sender) => Lang.GetString("LockingOwnerAndAdministrator")));
      items.Add(new EnumerationItem(2, (sender) => Lang.GetString("LockingEveryone")));

      ComboBoxControl.EnumComboBoxUiModelPicker picker = new ComboBoxControl.EnumComboBoxUiModelPicker(items);
      return picker;
    }

    /// <summary>
    /// Shows the application folders read-only in a 4-row, 2-column grid; for server licences row 3
    /// (archive) is left empty.
    /// </summary>
    private IUiControl GetWorkingFoldersContainer()
    {
      var container = Factory.UserInterface.Containers.InputContainer;
      (container as IUiControl).AutoSize = false;
      container.Initialize(4, 2);
      
      DUJ(0, Lang.GetString("Pagrindinis"), MuitineApplication.Environment.HomeDirectory);
      DUJ(1, Lang.GetString("Vartotojo"), MuitineApplication.Environment.UserDirectory);
      DUJ(2, Lang.GetString("Darbinis"), MuitineApplication.Environment.WorkDirectory);
      if (!Utilities.InList((module.Environment as Core.Application.MuitineEnvironment).LicenceManager.LicenceType, LicenceTypes.Edition_Server, LicenceTypes.Edition_ServerUnlimited))
        DUJ(3, Lang.GetString("Archyvo"), MuitineApplication.Environment.ArchiveDirectory);

      ((IUiControl)container).Width = 600;
      return container;
      // Local helper that puts a caption in column 0 and a read-only value box in column 1 of the
      // given row of the captured container.
      void DUJ(int row, string caption, string value)
      {
        IUiBindableControl c1 = Factory.UserInterface.TextBoxes.CaptionTextBox;
        ((IUiControl)c1).Text = caption;

        IUiBindableControl c2 = Factory.UserInterface.TextBoxes.ViewTextBox;
        ((IUiControl)c2).Text = value;
        ((IUiControl)c2).Width = 500;

        container.Set(c1, 0, row);
        container.Set(c2, 1, row);
      }
    }


    /// <summary>
    /// Builds a fixed-size panel with a caption and a view box. It stores them in fields so
    /// OnPickerChange can update control2 later, and it needs pickerModel to be set already.
    /// </summary>
    private IUiControl GetTextControl()
    {
      container = Factory.UserInterface.Containers.Panel;
      container.AutoSize = false;

      control1 = Factory.UserInterface.TextBoxes.CaptionTextBox;
      control1.Text = Lang.GetString("PagalLRDB");
      control1.Width = 250;
      control1.UiDockStyle = UiDockStyle.Left;
      control1.AutoSize = false;
      container.AddControl(control1);

      control2 = Factory.UserInterface.TextBoxes.ViewTextBox;
      control2.Text = pickerModel.BindTextValue.ToString();
      control2.Width = 500;
      control2.UiDockStyle = UiDockStyle.Left;
      control2.AutoSize = false;

      container.AddControl(control1);
      container.AddControl(control2);

      // Width is the sum of both children, 250 + 500 = 750, and the height is fixed at 22.
      container.Size = new Size(control1.Width + control2.Width, 22);
      container.Initialize();
      return container;
    }


    /// <summary>
    /// Lazily creates a reference to orgalie rows keyed by "kodas" and displaying "pavadfull";
    /// setting null makes the next get create a fresh one.
    /// </summary>
    public DocumentReferenceItem<string> OrgaRecord
    {
      set => this.orgaRecordField = value;
      get
      {
        if(this.orgaRecordField == null)
          this.orgaRecordField = new DocumentReferenceItem<string>(typeof(orgalie), "kodas", null, "", null, "pavadfull");
        return this.orgaRecordField;
      }

    }

    /// <summary>
    /// Each call replaces pickerModel with a new descriptor whose text box is upper-case, limited
    /// to 11 characters, and calls OnPickerChange on edit.
    /// </summary>
    private UiModelPickerDescriptor GetOrgaliePicker()
    {
      pickerModel = new ClassificationUiModelPickerDescriptor(OrgaRecord, () =>
      {
        IUiBindableControl c = Factory.UserInterface.TextBoxes.UpperCaseTextBox;
        c.ValueChangedEvent += OnPickerChange;
        c.MaxLength = 11;
        return c;
      });
      pickerModel.Initialize(Factory);
      return pickerModel;
    }

    private void OnPickerChange(object sender)
    {
      // Shows the picked organization's pavad1; when nothing matches, row is null and the text
      // becomes null.
      orgalie row = pickerModel.PickedRow as orgalie;
      control2.Text = row?.pavad1.ToString();
      control2.UpdateControl();
    }


    /// <summary>
    /// Server and supervisor parameters are not used on this page.
    /// </summary>
    protected override void DefineServerParameters(ParametersPageMemberCollection page)
    {
    }

    protected override void DefineSupervisorParameters(ParametersPageMemberCollection page)
    {
    }

    /// <summary>
    /// After the base refresh, the organization picker is enabled exactly when the print-details
    /// checkbox value is true.
    /// </summary>
    protected override void RefreshUserParameters(ParametersPageMemberCollection page)
    {
      base.RefreshUserParameters(page);

      bool tagsOn = GetValue<bool>(module._PrnRekvizit2Sara);
      if (tagsOn)
      {
        page.ExecuteValueMember(module._PrnRekvizitOfOrg, item => item.Enabled = true);
      }
      else
        page.ExecuteValueMember(module._PrnRekvizitOfOrg, item => item.Enabled = false);
    }

    public override void AdditionalSaveAction()
    {
      // Saves the inverse of the package-mode checkbox; for example, checked gives _lSeparateDoc
      // false. This runs before the base save action.
      module._lSeparateDoc.Value = !(bool)separate.BindValue;
      base.AdditionalSaveAction();
    }
  }
}
