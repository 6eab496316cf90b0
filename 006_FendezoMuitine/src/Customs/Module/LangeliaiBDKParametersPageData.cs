/*
 * Parameters page for the Customs module, under "BdkParametrai" with the "Langeliai" title, that
 * edits data held by a LangelBDKEditor. DefineUserParameters adds two custom controls: a narrow
 * panel with the Standart and Atstatyti buttons, and the editor view built by GetLangeliaiControl.
 * The editor and controller fields are shared: GetLangeliaiControl creates both, and each button
 * handler, after a Yes confirmation, replaces the editor with a freshly initialized one and hands
 * it to that controller. The handlers therefore need the editor view to have been built first,
 * since controller is assigned nowhere else.
 */
using System;
using System.Drawing;

namespace Fendezo.Muitine.Customs.Module
{
    using Fendezo.Klevas.Core.Application;
    using Fendezo.Klevas.Core.Controls;
    using Fendezo.Klevas.Core.Parameters;
    using static Fendezo.Klevas.Lang;
    using Fendezo.Muitine.Core.Application;
    using Fendezo.Muitine.Core.Parameters;
    using Fendezo.Muitine.Customs.Bd.Configure;

    using JetBrains.Annotations;

    public class LangeliaiBDKParametersPageData : ParametersPageData
    {
        private CustomsModule module;
        /// <summary>
        /// Replaced by every GetLangeliaiControl call and every confirmed button press, each time
        /// with a newly initialized editor.
        /// </summary>
        private LangelBDKEditor editor;
        /// <summary>
        /// Assigned only in GetLangeliaiControl; the button handlers call it without a null check.
        /// </summary>
        private LangeliaiBDKUiModelController controller;
        public LangeliaiBDKParametersPageData()
        {
        }

        public LangeliaiBDKParametersPageData([NotNull] ParametersModuleTree rootNode) : base(rootNode, UiSystem.Instance.Factory, MuitineApplication.Environment.CustomsModule, "BdkParametrai", GetString("Langeliai"))
        {
            module = Module as CustomsModule;
        }

        protected override void DefineUserParameters(ParametersPageMemberCollection page)
        {
            page.Add(new ParameterPageCustomControl(() =>
            {
                IUiContainer control = Factory.UserInterface.Containers.Panel;
                control.AutoSize = false;
                IUiControl standartButton = Factory.UserInterface.Buttons.Button;
                standartButton.Text = GetString("Standart");
                // Both buttons are wired to handlers of this instance, so they act on whichever
                // controller it built most recently.
                standartButton.Click += ShowStandartOptions;
                standartButton.MaximumSize = new Size(100, 22);
                standartButton.UiDockStyle = UiDockStyle.Left;
                standartButton.AutoSize = false;
                IUiControl atstatytiButton = Factory.UserInterface.Buttons.Button;
                atstatytiButton.Text = GetString("Atstatyti");
                atstatytiButton.Click += ShowAtstatytiOptions;
                atstatytiButton.MaximumSize = new Size(100, 22);
                control.AddControl(standartButton);
                control.AddControl(atstatytiButton);
                // Caps the panel to one 22-pixel button row and a width 150 past the Standart
                // button; for a 75-wide button the cap is 225.
                control.MaximumSize = new Size(standartButton.Width + 150, 22);
                control.Width = 600;
                control.Initialize();

                        return control;
            }));

            page.Add(new ParameterPageCustomControl(() =>
            {
                return GetLangeliaiControl();
            }));
        }

        protected override void RefreshUserParameters(ParametersPageMemberCollection page)
        {
            base.RefreshUserParameters(page);
        }

        private IUiControl GetLangeliaiControl()
        {
            // Every call starts from a new editor initialized from the application environment and
            // a new controller, overwriting both fields.
            editor = new LangelBDKEditor(MuitineApplication.Environment);
            editor.Initialize();
            controller = new LangeliaiBDKUiModelController(Factory, editor);
            var uiModelDescriptor = new LangeliaiBDKDescriptor(controller);
            uiModelDescriptor.Controller.UpdateScreenElements();
            uiModelDescriptor.Initialize(Factory);
            IUiContainer control = (IUiContainer)uiModelDescriptor.GetControl();
            control.SuspendDrawing();
            control.AutoSize = false;
            // Fixed size of 100 by 950, applied with drawing suspended.
            control.Size = new Size(100, 950);
            control.ResumeDrawing();
            return control;
        }

        private void ShowStandartOptions(object sender, EventArgs e)
        {
            // On Yes, a fresh editor replaces the field and is passed to OnAtstatytiChanged; a No
            // answer leaves everything untouched.
            if (UiWarnBox.Show(GetString("ArPriskirtiStandartinesBDK"), GetString("Taipne"), GetString("MSG_DEMESIO"), UiMessageBoxIcon.Question) == UiDialogResult.Yes)
            {
                editor = new LangelBDKEditor(MuitineApplication.Environment);
                editor.Initialize();
                controller.OnAtstatytiChanged(editor);
            }
        }

        private void ShowAtstatytiOptions(object sender, EventArgs e)
        {
            // Same steps as ShowStandartOptions; only the confirmation prompt key differs.
            if (UiWarnBox.Show(GetString("ArAtstatytiPradiniusBDK"), GetString("Taipne"), GetString("MSG_DEMESIO"), UiMessageBoxIcon.Question) == UiDialogResult.Yes)
            {
                editor = new LangelBDKEditor(MuitineApplication.Environment);
                editor.Initialize();
                controller.OnAtstatytiChanged(editor);
            }
        }

        protected override void DefineServerParameters(ParametersPageMemberCollection page)
        {
        }

        protected override void DefineSupervisorParameters(ParametersPageMemberCollection page)
        {
        }
    }
}
