/*
 * Builds the "Pildymas" parameters page for the warehouse module. DefineUserParameters adds
 * separators and controls in a fixed order, and each control is bound to a parameter value held by
 * the WarehouseModule taken in the constructor. Some rows depend on whether the SVS module is
 * active and whether the user is an administrator. Region and currency pickers share records that
 * are created lazily, and enum pickers wrap whichever enumeration they are given. On refresh, two
 * currency rows are enabled only when their checkbox value is 1, and after saving, the module's
 * warehouse is reset.
 */
using System;
using System.Collections.Generic;

using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.ComboBoxControl;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Warehouse;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Basic.Classification.ValiutuKursai;
using Fendezo.Muitine.Basic.Classification.iMDASclassification;

namespace Fendezo.Muitine.Customs.Module
{
    public class PildymasWarehouseParametersPageData : Fendezo.Muitine.Core.Parameters.ParametersPageData
    {
        /// <summary>
        /// Set only by the tree-taking constructor through an `as` cast, so it is null if the base
        /// Module is not a WarehouseModule.
        /// </summary>
        private WarehouseModule module;

        /// <summary>
        /// Stays null until the RegionRecord getter first builds it.
        /// </summary>
        private DocumentReferenceItem<string> regionRecord = null;
        /// <summary>
        /// Stays null until the ValiutaRecord getter first builds it.
        /// </summary>
        private DocumentReferenceItem<string> valiutaRecord = null;

        /// <summary>
        /// Sets neither module nor any base page state, so the members that read module depend on
        /// the other constructor.
        /// </summary>
        public PildymasWarehouseParametersPageData()
        {
        }

        /// <summary>
        /// Hands the base the environment's warehouse module, the "MSParametrai" key and the
        /// localized caption, then reads that module back through Module.
        /// </summary>
        public PildymasWarehouseParametersPageData(ParametersModuleTree rootNode)
            : base(rootNode, UiSystem.Instance.Factory, MuitineApplication.Environment.WarehouseModule, 
                "MSParametrai", Lang.GetString("Pildymas"))
        {
            module = Module as WarehouseModule;
        }

        protected override void DefineUserParameters(ParametersPageMemberCollection page)
        {
            // Rows appear in the order they are added, so moving an Add call moves its row on the
            // page.
            page.Add(new ParameterPageSeparator(Lang.GetString("Pildymas"), 1));
            // The control factory lambdas are deferred, so each picker and its enumeration are
            // built only when the page asks for the control.
            page.Add(new ParameterValueUiModelControl<string>(Factory, module.CurrentWarehouseId,
                Lang.GetString("EinamasisSandelis"),
                () => GetPickerBindableControl(GetWarehousePicker(MsWarehouses.GetEnumeration())),
                false, 350));
            // Department name needs SVS active and an administrator; the check further down uses
            // the opposite SVS test, so an administrator sees exactly one of these two rows and
            // other users see neither.
            if (MuitineApplication.Environment.SVSModule.IsActive && 
                MuitineApplication.Environment.IsAdministrator)
            {
                page.Add(new ParameterValueUiModelControl<string>(Factory, module.DepartmentName,
                    Lang.GetString("DepartmentName"),
                    () => Factory.UserInterface.TextBoxes.TextBox,
                    false));
            }
            
            page.Add(new ParameterPageSeparator(null, 2));
            // Stored as an int rather than a bool; RefreshUserParameters counts only the value 1
            // as checked when it enables the two currency rows below.
            page.Add(new ParameterValueUiModelControl<int>(Factory, module._MSval_iv, Lang.GetString("VaztPrekesValiuta"),
                () => Factory.UserInterface.CheckBoxes.CheckBox, true) { HasCaption = true });
            // Has no caption of its own; the upper-case box is capped at 3 characters, the same
            // limit as ValiutaRecord.MaxLength.
            page.Add(new ParameterValueUiModelControl<string>(Factory, module._MSval_kod, null,
                () => GetPickerBindableControl(GetValiutaPicker()), true, 45));
            page.Add(new ParameterPageSeparator(null, 1));
            // The two options are stacked vertically and shown in the order they are added here.
            page.Add(new ParameterValueUiModelControl<int>(Factory, module._MSval_viv, Lang.GetString("VerteIvedama"),
                () =>
                {
                    IUiOptionControl bind = Factory.UserInterface.OptionGroups.OptionGroup;
                    bind.IsHorizontalFlow = false; //vertical
                    bind.Add(Lang.GetString("Eurais"));
                    bind.Add(Lang.GetString("ValiutaLower"));
                    return bind;
                }));
            page.Add(new ParameterPageSeparator(null, 1));
            page.Add(new ParameterValueUiModelControl<int>(Factory, module._MSPKIsL311,
                Lang.GetString("IsBdPerkeltiPapMatVnt"),
                () => Factory.UserInterface.CheckBoxes.CheckBox) { HasCaption = true });
            page.Add(new ParameterValueUiModelControl<int>(Factory, module._L311IsMSPK,
                Lang.GetString("IsVaztarascioPerkeltiBD313"),
                () => Factory.UserInterface.CheckBoxes.CheckBox) { HasCaption = true });
            
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module._Summary,
                Lang.GetString("RodytiSuvestiniusLaukus"), () => Factory.UserInterface.CheckBoxes.CheckBox,
                true, 20, 21, true) { HasCaption = true });
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module._LSsameAsWhOwner,
                Lang.GetString("TemporaryStorageOwnerIsAlwaysWarehouseOwner"), () => Factory.UserInterface.CheckBoxes.CheckBox,
                true, 20, 21, true) { HasCaption = true });
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module.CanReleaseOneDetailMultipleTimes,
                Lang.GetString("CanReleaseOneDetailMultipleTimesMode"), () => Factory.UserInterface.CheckBoxes.CheckBox,
                true, 20, 21, true) { HasCaption = true });
            page.Add(new ParameterValueUiModelControl<string>(Factory, module.RegionCode, Lang.GetString("DefaultRegion"),
                () => GetPickerBindableControl(GetRegionPicker()), false, 40));
            // Shown only to administrators when SVS is not active.
            if (!MuitineApplication.Environment.SVSModule.IsActive && 
                MuitineApplication.Environment.IsAdministrator)
            {
                page.Add(new ParameterValueUiModelControl<bool>(Factory, module.CanChangeReleaseDetailsSequence,
                    Lang.GetString("CanChangeReleaseDetailsSequence"), () => Factory.UserInterface.CheckBoxes.CheckBox,
                    true, 20, 21, true) { HasCaption = true });
            }
            page.Add(new ParameterPageSeparator(null, 2));
            // GetWarehousePicker accepts any enumeration, so here it builds a combo from the
            // group-by choices rather than from warehouses.
            page.Add(new ParameterValueUiModelControl<int>(Factory, 
                    module.GroupByWhenCreatingBdFromReleaseWh,
                    Lang.GetString("GroupWhenCreatingBdFromReleaseWh"),
                    () => GetPickerBindableControl(GetWarehousePicker(GroupByOnBdFromReleaseWhCreateExtension.GetEnumeration())), false,
                    250));
            page.Add(new ParameterPageSeparator(Lang.GetString("ApskaitosLapuSpausdinimas"), 1));
            page.Add(new ParameterValueUiModelControl<int>(Factory, module._MSZymSpPrKrt,
                Lang.GetString("AtspausdinusPazymetiPrekes"),
                () => Factory.UserInterface.CheckBoxes.CheckBox) { HasCaption = true });
            page.Add(new ParameterPageSeparator(Lang.GetString("EmVartai"), 1));
            page.Add(new ParameterValueUiModelControl<bool>(Factory, module.AutoCreateAfter29,
                Lang.GetString("GenerateWarehouseStorageAfter29"),
                () => Factory.UserInterface.CheckBoxes.CheckBox) { HasCaption = true });
            // The SVS section and its grouping option are added only when the SVS module is
            // active.
            if (MuitineApplication.Environment.SVSModule.IsActive)
            {
                page.Add(new ParameterPageSeparator(Lang.GetString("SVSParametrai"), 1));
                page.Add(new ParameterValueUiModelControl<bool>(Factory, module.GroupGoodsFromSvsShablon,
                    Lang.GetString("GroupGoodsFromSvsShablon"),
                    () => Factory.UserInterface.CheckBoxes.CheckBox) { HasCaption = true });
            }
        }

        /// <summary>
        /// On first read, creates a reference to iMDAS_621COM keyed by countryRegionCode and bound
        /// to this object's "Value". Its default filter allows only rows with countrycode "LT", and
        /// its MaxLength of 3 matches the region text box. Setting null makes the next read build a
        /// new record.
        /// </summary>
        public DocumentReferenceItem<string> RegionRecord
        {
            get
            {
                if (regionRecord == null)
                {
                    regionRecord = new DocumentReferenceItem<string>(typeof(iMDAS_621COM), "countryRegionCode", null,
                        string.Empty, this, "Value", null);
                    regionRecord.DefaultFilterGetter = () => "countrycode = \"LT\"";
                    regionRecord.MaxLength = 3;
                }
                return regionRecord;
            }
            set
            {
                regionRecord = value;
            }
        }

        /// <summary>
        /// Each call makes a new descriptor, but all of them share the single RegionRecord
        /// instance, and the descriptor is initialized with Factory before it is returned.
        /// </summary>
        private UiModelPickerDescriptor GetRegionPicker()
        {
            ClassificationUiModelPickerDescriptor picker = new ClassificationUiModelPickerDescriptor(RegionRecord,
                () =>
                {
                    IUiBindableControl bind = Factory.UserInterface.TextBoxes.UpperCaseTextBox;
                    bind.MaxLength = 3;
                    return bind;
                });
            picker.Initialize(Factory);
            return picker;
        }
        /// <summary>
        /// Lazily built reference to the valiuta classification by its kodas column, with no
        /// default filter and a 3-character limit; assigning null makes the next read rebuild it.
        /// </summary>
        public DocumentReferenceItem<string> ValiutaRecord
        {
            get
            {
                if (valiutaRecord == null)
                {
                    valiutaRecord = new DocumentReferenceItem<string>(typeof(valiuta), "kodas", null,
                        string.Empty, this, "Value", null);
                    valiutaRecord.MaxLength = 3;
                }
                return valiutaRecord;
            }
            set
            {
                valiutaRecord = value;
            }
        }

        /// <summary>
        /// Wraps the warehouse procedure enumeration in a combo picker and initializes it with the
        /// shared UiSystem factory.
        /// </summary>
        private UiModelPickerDescriptor GetProcedurePicker()
        {
            IEnumerable<EnumerationItem> enumeration = WarehouseProcedureExtension.GetEnumeration();
            EnumComboBoxUiModelPicker picker = new EnumComboBoxUiModelPicker(enumeration);
            picker.Initialize(UiSystem.Instance.Factory);
            return picker;
        }

        /// <summary>
        /// Builds and initializes a combo from the given items; the items shown are exactly the
        /// ones passed in.
        /// </summary>
        private UiModelPickerDescriptor GetWarehousePicker(IEnumerable<EnumerationItem> statusList)
        {
            EnumComboBoxUiModelPicker picker = new EnumComboBoxUiModelPicker(statusList);
            picker.Initialize(UiSystem.Instance.Factory);
            return picker;
        }

        /// <summary>
        /// Each call makes a new descriptor that shares ValiutaRecord, with input forced to upper
        /// case and capped at 3 characters.
        /// </summary>
        private UiModelPickerDescriptor GetValiutaPicker()
        {
            ClassificationUiModelPickerDescriptor picker = new ClassificationUiModelPickerDescriptor(ValiutaRecord,
                () =>
                {
                    IUiBindableControl bind = Factory.UserInterface.TextBoxes.UpperCaseTextBox;
                    bind.MaxLength = 3;
                    return bind;
                });
            picker.Initialize(Factory);
            return picker;
        }

        /// <summary>
        /// Empty, so this page contributes no server-level parameters.
        /// </summary>
        protected override void DefineServerParameters(ParametersPageMemberCollection page)
        {
        }

        /// <summary>
        /// Empty, so this page contributes no supervisor-level parameters.
        /// </summary>
        protected override void DefineSupervisorParameters(ParametersPageMemberCollection page)
        {
        }

        /// <summary>
        /// Runs the base refresh first and then overrides the Enabled state of the two currency
        /// rows.
        /// </summary>
        protected override void RefreshUserParameters(ParametersPageMemberCollection page)
        {
            base.RefreshUserParameters(page);
            
            // For example, a stored value of 1 enables the currency code and value-input rows,
            // while 0 or any other value disables both.
            bool valueExpressedInCurrency = this.GetValue(module._MSval_iv) == 1;
            page.ExecuteValueMember(module._MSval_kod, item => item.Enabled = valueExpressedInCurrency);
            page.ExecuteValueMember(module._MSval_viv, item => item.Enabled = valueExpressedInCurrency);
        }

        /// <summary>
        /// The base save action runs before module.ResetWarehouse, so the reset always follows it.
        /// </summary>
        public override void AdditionalSaveAction()
        {
            base.AdditionalSaveAction();
            module.ResetWarehouse();
        }
    }
}
