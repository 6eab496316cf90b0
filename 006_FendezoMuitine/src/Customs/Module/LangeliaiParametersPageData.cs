/*
 * Builds a settings page under the customs module's BdParametrai member that hosts an editable
 * list backed by a LangelEditor, with buttons beside it that replace the list's contents after a
 * warning dialog. One custom control callback creates the panel, the buttons and, through
 * GetLangeliaiControl, the editor, controller and descriptor that are kept in fields. The click
 * handlers depend on those fields, and they swap the editor field for a new instance.
 * AdditionalSaveAction then saves whichever editor the field holds at that moment.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.ComboBoxControl;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Parameters;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.Bd.Configure;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Fendezo.Muitine.Customs.Module
{
    public class LangeliaiParametersPageData : ParametersPageData
    {
        /// <summary>
        /// Set in the constructor by casting the base Module with as, so it is null when Module is
        /// not a CustomsModule.
        /// </summary>
        private CustomsModule module;

        private IUiContainer containerB;
        private IUiInputContainer linksContainer;

        /// <summary>
        /// The editor GetLangeliaiControl puts in edit mode, later replaced by the Standart and
        /// Atstatyti handlers. It stays null until the custom control is built.
        /// </summary>
        private LangelEditor editor;
        /// <summary>
        /// Created only inside GetLangeliaiControl and called by the button handlers, so it must
        /// exist before any of those buttons is clicked.
        /// </summary>
        private LangeliaiListUiModelController controller;
        private LangeliaiListDescriptor descriptor;
        private IUiContainer container;


        public LangeliaiParametersPageData()
        {
        }

        /// <summary>
        /// Binds the page to the customs module's BdParametrai member and uses the localized
        /// "Langeliai" text as its caption.
        /// </summary>
        public LangeliaiParametersPageData(ParametersModuleTree rootNode)
            : base(rootNode, UiSystem.Instance.Factory, MuitineApplication.Environment.CustomsModule, nameof(CustomsModule.BdParametrai) 
                  , Lang.GetString("Langeliai"))
        {
            this.module = Module as CustomsModule;
        }

        /// <summary>
        /// Adds a separator and then one custom control, whose callback builds the whole
        /// button-and-list layout when the framework asks for it.
        /// </summary>
        protected override void DefineUserParameters(ParametersPageMemberCollection page)
        {
            page.Add(new ParameterPageSeparator(null, 2));
            page.Add(new ParameterPageCustomControl(() =>
            {
                // The panel starts with auto sizing off and has it turned on at the end, once
                // every child has been placed.
                containerB = Factory.UserInterface.Containers.Panel;
                containerB.AutoSize = false;

                var standart = Factory.UserInterface.Buttons.Button;
                standart.Text = Lang.GetString("Standart");
                standart.MaximumSize = new Size(100, 22);
                standart.Click += ShowStandartOptions;

                standart.AutoSize = false;
                standart.UiDockStyle = UiDockStyle.Top;
                var standartAll = Factory.UserInterface.Buttons.Button;
                standartAll.Text = Lang.GetString("Visiems");
                standartAll.Click += ShowStandartVisiemsOptions;
                standartAll.MaximumSize = new Size(100, 22);

                linksContainer = Factory.UserInterface.Containers.InputContainer;

                // Sets the input container up with the dimensions 1 and 3 before any Set call
                // places a control in it.
                linksContainer.Initialize(1, 3);
                IUiControl descControl = Factory.UserInterface.Containers.EditContainer;
                // This call also fills the editor, controller and descriptor fields, which is what
                // the click handlers wired in this callback rely on.
                descControl = GetLangeliaiControl();
                linksContainer.Set(standart, 0, 0);
                containerB.AddControl(linksContainer);

                var atstatyti = Factory.UserInterface.Buttons.Button;
                atstatyti.Text = Lang.GetString("Atstatyti");
                atstatyti.Click += ShowAtstatytiOptions;
                atstatyti.MaximumSize = new Size(100, 22);
                atstatyti.UiDockStyle = UiDockStyle.Top;
                atstatyti.AutoSize = false;
                var atstatytiRefresh = Factory.UserInterface.Buttons.Button;
                atstatytiRefresh.Text = Lang.GetString("Visiems");
                atstatytiRefresh.Click += ShowAtstatytiVisiemsOptions;
                atstatytiRefresh.MaximumSize = new Size(100, 22);
                linksContainer.Set(atstatyti, 1, 0);
                linksContainer.Set(descControl, 0, 1, 2);
                // Auto sizing is turned on last, so the panel sizes itself around the input
                // container after it is complete.
                containerB.AutoSize = true;
                return containerB;
            }));
        }

        /// <summary>
        /// Combo picker of four text codes, each shown as exactly the same text it stores.
        /// </summary>
        private UiModelPickerDescriptor GetBdPicker()
        {
            List<EnumerationItem> cole = new List<EnumerationItem>();
            cole.Add(new EnumerationItem("EK", (sender) => "EK"));
            cole.Add(new EnumerationItem("IM", (sender) => "IM"));
            cole.Add(new EnumerationItem("ST", (sender) => "ST"));
            cole.Add(new EnumerationItem("TR", (sender) => "TR"));

            EnumComboBoxUiModelPicker chg = new EnumComboBoxUiModelPicker(cole);
            return chg;
        }

        /// <summary>
        /// Combo picker that stores the integer keys 1, 5, 6, 7, 8 and 9 and shows a localized
        /// label for each of them.
        /// </summary>
        private UiModelPickerDescriptor GetListPicker()
        {
            List<EnumerationItem> cole = new List<EnumerationItem>();
            cole.Add(new EnumerationItem(1, (sender) => Lang.GetString("SuPapildomaisLapais")));
            cole.Add(new EnumerationItem(5, (sender) => Lang.GetString("MuitinisSandeliavimas")));
            cole.Add(new EnumerationItem(6, (sender) => Lang.GetString("LaikinasisSaugojimas")));
            cole.Add(new EnumerationItem(7, (sender) => Lang.GetString("SupaprastintaProcedura")));
            cole.Add(new EnumerationItem(8, (sender) => Lang.GetString("Periodine")));
            cole.Add(new EnumerationItem(9, (sender) => Lang.GetString("CleDokumentas")));
            EnumComboBoxUiModelPicker chg = new EnumComboBoxUiModelPicker(cole);
            return chg;
        }

        /// <summary>
        /// Adds nothing beyond the base refresh.
        /// </summary>
        protected override void RefreshUserParameters(ParametersPageMemberCollection page)
        {
            base.RefreshUserParameters(page);

        }

        /// <summary>
        /// The editor is initialized and put in edit mode before the controller wraps it. The
        /// descriptor is built from the controller and initialized with the factory before
        /// GetControl is called, and that result is cast to IUiContainer with as.
        /// </summary>
        private IUiControl GetLangeliaiControl()
        {

            editor = new LangelEditor(MuitineApplication.Environment);
            editor.Initialize();
            editor.BeginEdit();

            controller = new LangeliaiListUiModelController(this.Factory, editor);
            descriptor = new LangeliaiListDescriptor(controller);

            descriptor.Initialize(this.Factory);
            container = descriptor.GetControl() as IUiContainer;

            // Gives the list a fixed 600 by 1800 size and then turns auto sizing off, so that size
            // is kept.
            container.Size = new Size(600, 1800);
            // Drawing is suspended while auto sizing is turned off and resumed afterwards.
            container.SuspendDrawing();
            container.AutoSize = false;
            container.ResumeDrawing();

            return container;
        }

        /// <summary>
        /// Only a dialog result of 1 acts. The fresh editor is initialized, stored in the editor
        /// field and passed to controller.OnStandartChanged, so a later save works on this
        /// instance.
        /// </summary>
        private void ShowStandartOptions(object sender, EventArgs e)
        {
            var standart = UiWarnBox.Show(Lang.GetString("ArPriskirtiStandartinesLangeliams"), Lang.GetString("Taipne"),
                Lang.GetString("MSG_DEMESIO"), UiMessageBoxIcon.Warning);
            if (standart == 1)
            {
                editor = new LangelEditor(MuitineApplication.Environment);
                editor.Initialize();
                controller.OnStandartChanged(editor);
            }



        }

        /// <summary>
        /// Same flow as ShowStandartOptions, except that the new editor goes to
        /// controller.OnAtstatytiChanged.
        /// </summary>
        private void ShowAtstatytiOptions(object sender, EventArgs e)
        {

            var standart = UiWarnBox.Show(Lang.GetString("ArAtstatytiPradiniusLangeliams"), Lang.GetString("Taipne"),
                Lang.GetString("MSG_DEMESIO"), UiMessageBoxIcon.Warning);
            if (standart == 1)
            {
                editor = new LangelEditor(MuitineApplication.Environment);
                editor.Initialize();
                controller.OnAtstatytiChanged(editor);

            }



        }

        private void ShowStandartVisiemsOptions(object sender, EventArgs e)
        {

            var standart = UiWarnBox.Show(Lang.GetString("ArPriskirtiVisuBDLangeliams"), Lang.GetString("Taipne"),
                Lang.GetString("MSG_DEMESIO"), UiMessageBoxIcon.Warning);


        }

        private void ShowAtstatytiVisiemsOptions(object sender, EventArgs e)
        {

            var standart = UiWarnBox.Show(Lang.GetString("ArAtstatytiVisuBDLangeliams"), Lang.GetString("Taipne"),
                Lang.GetString("MSG_DEMESIO"), UiMessageBoxIcon.Warning);



        }




        /// <summary>
        /// The page defines no server-level parameters.
        /// </summary>
        protected override void DefineServerParameters(ParametersPageMemberCollection page)
        {

        }

        /// <summary>
        /// The page defines no supervisor-level parameters.
        /// </summary>
        protected override void DefineSupervisorParameters(ParametersPageMemberCollection page)
        {

        }

        /// <summary>
        /// The base save runs first. When an editor exists, MustReload is read from the list's
        /// IsChanged flag before Save runs, and it falls back to false when LangelList is null.
        /// LangelEditor's static cache is then cleared. If the control was never built, the editor
        /// is null, so nothing is saved and MustReload is left as it was.
        /// </summary>
        public override void AdditionalSaveAction()
        {
            base.AdditionalSaveAction();
            if (editor != null)
            {
                MustReload = editor?.LangelList?.IsChanged ?? false;
                editor.Save();
                LangelEditor.ClearCache();
                
            }
        }
    }
}
