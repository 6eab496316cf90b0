/*
 * Builds a parameters page for the customs module, registered under the key "DeBdParametrai" with
 * a localized "Sablonas" caption. DefineUserParameters adds, in this order, a template editor
 * control, a row holding two buttons, a separator, and text-box editors for the module's PagalSabl
 * and AutoVisoms values. The two custom controls are built inside delegates handed to
 * ParameterPageCustomControl, so each control is made when the page calls that delegate. The
 * module field is set only by the constructor that takes the tree.
 */
using Fendezo.Muitine.Core.Parameters;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Parameters;
using System;
using System.Drawing;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Customs.Module;
using Fendezo.Muitine.Customs.Bd.Configure;

namespace Fendezo.Muitine.Customs
{
    public class SablonasGermanParametersPageData : ParametersPageData
    {
        /// <summary>
        /// Cast from the base Module in the tree constructor; DefineUserParameters reads PagalSabl
        /// and AutoVisoms from it, so the page must be built with that constructor.
        /// </summary>
        private CustomsModule module;

        public SablonasGermanParametersPageData()
        {

        }

        /// <summary>
        /// Hands the base the root tree, the shared UI factory, the customs module, the page key
        /// and the localized caption.
        /// </summary>
        public SablonasGermanParametersPageData(ParametersModuleTree rootNode)
            : base(rootNode,
              UiSystem.Instance.Factory,
              MuitineApplication.Environment.CustomsModule,
              "DeBdParametrai",
              Lang.GetString("Sablonas"))
        {
            module = Module as CustomsModule;
        }

        protected override void DefineUserParameters(ParametersPageMemberCollection page)
        {
            page.Add(new ParameterPageCustomControl(() =>
            {
                // Each call of this delegate returns a newly built editor panel from
                // GetSablonasControl.
                return GetSablonasControl();
            }));

            page.Add(new ParameterPageCustomControl(() =>
            {
                var panel = Factory.UserInterface.Containers.Panel;
                panel.AutoSize = false;

                var standartine = Factory.UserInterface.Buttons.Button;
                standartine.Text = Lang.GetString("Standart");
                standartine.Click += ShowStandartOptions;
                standartine.MaximumSize = new Size(100, 22);
                // Only the Standart button is docked right and has AutoSize turned off; the
                // Atstatyti button keeps its default dock and sizing.
                standartine.UiDockStyle = UiDockStyle.Right;
                standartine.AutoSize = false;

                var atstatyti = Factory.UserInterface.Buttons.Button;
                atstatyti.Text = Lang.GetString("Atstatyti");
                atstatyti.Click += ShowAtstatytiOptions;
                atstatyti.MaximumSize = new Size(100, 22);

                panel.AddControl(standartine);
                panel.AddControl(atstatyti);

                // The panel's maximum width follows the Standart button, so a button 100 wide
                // gives a limit of 250.
                panel.MaximumSize = new Size(standartine.Width + 150, 22);
                panel.Width = 600;

                // Called after both buttons are added, so they are in the panel when it
                // initializes.
                panel.Initialize();

                return panel;
            }));

            page.Add(new ParameterPageSeparator());
           
            page.Add(new ParameterValueUiModelControl<string>(Factory, module.PagalSabl, null, () => Factory.UserInterface.TextBoxes.CaptionTextBox, false, 100));
            page.Add(new ParameterValueUiModelControl<string>(Factory, module.AutoVisoms, null, () => Factory.UserInterface.TextBoxes.CaptionTextBox, false, 100));
        }

        protected override void RefreshUserParameters(ParametersPageMemberCollection page)
        {
            base.RefreshUserParameters(page);
        }

        private void ShowStandartOptions(object sender, EventArgs e)
        {
            // Shows the question with the Information icon; the returned value is not read, so the
            // handler changes no parameter.
            UiWarnBox.Show(Lang.GetString("ArPriskirtiStandartines"), Lang.GetString("Taipne"), Lang.GetString("MSG_DEMESIO"), UiMessageBoxIcon.Information);

        }

        private void ShowAtstatytiOptions(object sender, EventArgs e)
        {
            UiWarnBox.Show(Lang.GetString("ArAtstatytiPradinius"), Lang.GetString("Taipne"), Lang.GetString("MSG_DEMESIO"), UiMessageBoxIcon.Information);
        }

        private IUiControl GetSablonasControl()
        {
            // The editor is initialized before it is wrapped: controller over editor, descriptor
            // over controller, with screen elements updated before the descriptor is initialized
            // with the factory.
            var deSablonEditor = new DeSablonEditor(MuitineApplication.Environment);
            deSablonEditor.Initialize();

            var sablonasDeUiModelController = new SablonasDeUiModelController(this.Factory, deSablonEditor);

            var sablonasDeDescriptor = new SablonasDeDescriptor(sablonasDeUiModelController);
            sablonasDeDescriptor.Controller.UpdateScreenElements();
            sablonasDeDescriptor.Initialize(Factory);

            // A direct cast, so a descriptor control that is not an IUiContainer throws
            // InvalidCastException.
            var panel = (IUiContainer)sablonasDeDescriptor.GetControl();

            // Drawing is suspended while the size is set and resumed afterwards.
            panel.SuspendDrawing();
            panel.AutoSize = false;
            // Fixed at 100 by 420 with AutoSize off.
            panel.Size = new Size(100, 420);            
            panel.ResumeDrawing();
            return panel;
        }

        /// <summary>
        /// The server and supervisor levels add no parameters to this page.
        /// </summary>
        protected override void DefineServerParameters(ParametersPageMemberCollection page)
        {
        }

        protected override void DefineSupervisorParameters(ParametersPageMemberCollection page)
        {
        }
    }
}
