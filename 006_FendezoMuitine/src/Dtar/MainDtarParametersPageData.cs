/*
 * Builds the user-level settings page for the Dtar module, binding each input control to a
 * parameter object held by DtarModule. The rootNode constructor passes the environment's
 * DtarModule to the base page and keeps it typed as DtarModule; DefineUserParameters then reads
 * its members to lay out four captioned groups. Server and supervisor levels get no parameters,
 * and refresh defers entirely to the base page. A lazily created currency reference record and two
 * picker builders are also kept here.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.ComboBoxControl;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Parameters;
using Fendezo.Muitine.Warehouse;
using System;

namespace Fendezo.Muitine.Dtar
{
    public class MainDtarParametersPageData : ParametersPageData
    {
        /// <summary>
        /// Set only by the rootNode constructor through an "as" cast, so it stays null after the
        /// parameterless constructor.
        /// </summary>
        DtarModule module;
        DocumentReferenceItem<string> valiutaRecord = null;

        public DocumentReferenceItem<string> ValiutaRecord
        {
            get
            {
                // Created on first read and reused afterwards unless the setter replaces it; it
                // points at the kodas field of the currency classification and caps input at three
                // characters.
                if (valiutaRecord == null)
                {
                    valiutaRecord = new DocumentReferenceItem<string>(
                        typeof(Basic.Classification.ValiutuKursai.valiuta),
                        "kodas", null, "", this, "Value", null);

                    valiutaRecord.MaxLength = 3;
                }
                return valiutaRecord;
            }
            set { valiutaRecord = value; }
        }

        public MainDtarParametersPageData() : base()
        {
        }

        public MainDtarParametersPageData(ParametersModuleTree rootNode) : base(rootNode, Klevas.Core.Application.UiSystem.Instance.Factory, Core.Application.MuitineApplication.Environment.DtarModule, "DTParametrai", Klevas.Lang.GetString("Pildymas"))
        {
            // Module is whatever the base constructor stored from
            // MuitineApplication.Environment.DtarModule; the cast yields null if it is not a
            // DtarModule.
            module = Module as DtarModule;
        }

        protected override void DefineUserParameters(ParametersPageMemberCollection page)
        {
            // Each separator is followed by the controls of its group: declaration fields, then
            // permission, declaration settings and payment deferral.
            page.Add(new ParameterPageSeparator(Klevas.Lang.GetString("Deklaracija"), 5));
            page.Add(new ParameterValueUiModelControl<string>(Factory, module.DeclarationKind, Klevas.Lang.GetString("BdRusis") + ":", () =>
                             Factory.UserInterface.TextBoxes.UpperCaseTextBox, true, 30, 0, false, 2));
            // Passes a null caption, unlike the other controls in this group.
            page.Add(new ParameterValueUiModelControl<string>(Factory, module.AdditionalDeclarationKind, null, () =>
                             Factory.UserInterface.TextBoxes.UpperCaseTextBox, true, 30, 0, false, 2));
            page.Add(new ParameterValueUiModelControl<string>(Factory, module.CustomsProcedure, Klevas.Lang.GetString("Procedura") + ":", () =>
                             Factory.UserInterface.TextBoxes.UpperCaseTextBox, true, 40, 0, false, 4));
            // A null text box factory is passed here and for LocationOfGoods, unlike the fields
            // above that supply UpperCaseTextBox; the ?? turns a missing translation into an empty
            // caption.
            page.Add(new ParameterValueUiModelControl<string>(Factory, module.DeclarantStatus, Klevas.Lang.GetString("AtstovavimoBudas") ?? "", null, true, 20, 0, false, 1));
            page.Add(new ParameterValueUiModelControl<string>(Factory, module.LocationOfGoods, Klevas.Lang.GetString("PrekiuBuvimoVieta") + ":", null, true, 150, 0, false, 22));

            page.Add(new ParameterPageSeparator(Klevas.Lang.GetString("Leidimas"), 2));
            page.Add(new ParameterValueUiModelControl<string>(Factory, module.PermissionHolderEori, Klevas.Lang.GetString("EORIKodas"), null, true, 120, 0, false, 15));
            page.Add(new ParameterValueUiModelControl<string>(Factory, module.PermissionInfo, Klevas.Lang.GetString("Numeris") + ":", null, true, 300, 0, false, 200));

            page.Add(new ParameterPageSeparator(Klevas.Lang.GetString("BDNustatymai"), 2));
            page.Add(new ParameterValueUiModelControl<string>(Factory, module.DocumentC514Number, Klevas.Lang.GetString("C514DokNumeris") + ":", () =>
                             Factory.UserInterface.TextBoxes.TextBox, true, 170, 0, false, 1200));
            // The date fields are typed DateTime and use the simple date text box, while their
            // number fields use a plain TextBox.
            page.Add(new ParameterValueUiModelControl<DateTime>(Factory, module.DocumentC514Date, Klevas.Lang.GetString("C514DokData") + ":", () =>
                             Factory.UserInterface.DateTimeBoxes.SimpleDateTextBox, true, 80, 0, false, 500));
            page.Add(new ParameterValueUiModelControl<string>(Factory, module.Document9L32Number, Klevas.Lang.GetString("9L32DokNumeris") + ":", () =>
                             Factory.UserInterface.TextBoxes.TextBox, true, 170, 0, false, 100));
            page.Add(new ParameterValueUiModelControl<DateTime>(Factory, module.Document9L32Date, Klevas.Lang.GetString("9L32DokDokData") + ":", () =>
                             Factory.UserInterface.DateTimeBoxes.SimpleDateTextBox, true, 80, 0, false, 500));
            page.Add(new ParameterValueUiModelControl<string>(Factory, module.D26Type, Klevas.Lang.GetString("26VidausTrasnportoRusis") + ":   ", () =>
                             Factory.UserInterface.TextBoxes.TextBox, true, 30, 0, false, 100));

            page.Add(new ParameterPageSeparator(Klevas.Lang.GetString("48MokejimoAtidejimas"), 3));
            page.Add(new ParameterValueUiModelControl<string>(Factory, module.D48Number, Klevas.Lang.GetString("48MokejimoAtidejimas") + "   :", () =>
                             Factory.UserInterface.TextBoxes.TextBox, true, 150, 0, false, 500));
            // D48Type is bound as an int although it is entered through an uppercase text box.
            page.Add(new ParameterValueUiModelControl<int>(Factory, module.D48Type, Klevas.Lang.GetString("Tipas") + "   :", () =>
                             Factory.UserInterface.TextBoxes.UpperCaseTextBox, true, 30, 0, false, 2));
            page.Add(new ParameterValueUiModelControl<string>(Factory, module.D48AccessCode, Klevas.Lang.GetString("PrieigosKodas") + "   :", () =>
                             Factory.UserInterface.TextBoxes.TextBox, true, 50, 0, false, 4));
        }

        private UiModelPickerDescriptor GetProcedurePicker()
        {
            // Builds an enum combo picker from the warehouse procedure enumeration and initializes
            // it with the application-wide UI factory rather than the page Factory.
            var procedures = WarehouseProcedureExtension.GetEnumeration();
            var picker = new EnumComboBoxUiModelPicker(procedures);
            picker.Initialize(Klevas.Core.Application.UiSystem.Instance.Factory);
            return picker;
        }
        private UiModelPickerDescriptor GetValiutaPicker()
        {
            // Reading ValiutaRecord here creates the record if needed; the editor is an uppercase
            // text box also limited to three characters, matching the record's MaxLength.
            var picker = new ClassificationUiModelPickerDescriptor(ValiutaRecord, () =>
            {
                IUiBindableControl c = Factory.UserInterface.TextBoxes.UpperCaseTextBox;
                c.MaxLength = 3;
                return c;
            }, null);

            picker.Initialize(Factory);
            return picker;
        }

        /// <summary>
        /// Left empty, so this page adds nothing at the server level, nor at the supervisor level
        /// below.
        /// </summary>
        protected override void DefineServerParameters(ParametersPageMemberCollection page)
        {
        }

        protected override void DefineSupervisorParameters(ParametersPageMemberCollection page)
        {
        }

        protected override void RefreshUserParameters(ParametersPageMemberCollection page)
        {
            base.RefreshUserParameters(page);
        }
    }
}
