/*
 * Builds the Langeliai settings page for the customs module's VertesDeklaracija member, backed by
 * a LangelVDEditor. The page has two custom controls: a strip with two buttons and a list editor
 * built by GetLangeliaiControl, which also fills the editor and controller fields. Each button
 * shows a warning dialog and, on a result of 1, replaces the editor field with a new initialized
 * instance and passes it to the controller. AdditionalSaveAction saves whatever editor the field
 * holds at that point.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Parameters;
using Fendezo.Muitine.Customs.Bd.Configure;
using System;
using System.Drawing;

namespace Fendezo.Muitine.Customs.Module
{
    public class LangeliaiVDParametersPageData : ParametersPageData
    {
        private CustomsModule module;


        private IUiContainer containerB;

        /// <summary>
        /// Null until the list control is built, and replaced by either button handler. The
        /// instance held here at save time is the one saved.
        /// </summary>
        private LangelVDEditor editor;
        /// <summary>
        /// Created in GetLangeliaiControl, which runs in the second custom control's callback,
        /// while the buttons that call it come from the first.
        /// </summary>
        private LangeliaiVDUiModelController controller;
        private LangeliaiVDListDescriptor descriptor;
        private IUiContainer container;


        public LangeliaiVDParametersPageData()
        {
        }

        /// <summary>
        /// Binds the page to the customs module's VertesDeklaracija member, with the localized
        /// "Langeliai" caption.
        /// </summary>
        public LangeliaiVDParametersPageData(ParametersModuleTree rootNode)
            : base(rootNode, UiSystem.Instance.Factory, MuitineApplication.Environment.CustomsModule,nameof(CustomsModule.VertesDeklaracija)
                  , Lang.GetString("Langeliai"))
        {
            this.module = Module as CustomsModule;
        }

        protected override void DefineUserParameters(ParametersPageMemberCollection page)
        {
            // The button strip: the two buttons are added in order and the panel is sized
            // afterwards.
            page.Add(new ParameterPageCustomControl(() =>
            {
                containerB = Factory.UserInterface.Containers.Panel;
                containerB.AutoSize = false;

                var standart = Factory.UserInterface.Buttons.Button;
                standart.Text = Lang.GetString("Standart");
                standart.MaximumSize = new Size(100, 22);
                standart.Click += ShowStandartOptions;

                standart.AutoSize = false;
                standart.UiDockStyle = UiDockStyle.Top;

                var atstatyti = Factory.UserInterface.Buttons.Button;
                atstatyti.Text = Lang.GetString("Atstatyti");
                atstatyti.Click += ShowAtstatytiOptions;
                atstatyti.MaximumSize = new Size(100, 22);
                atstatyti.UiDockStyle = UiDockStyle.Top;
                atstatyti.AutoSize = false;

                containerB.AddControl(standart);
                containerB.AddControl(atstatyti);
                // The maximum size is derived from the Standart button's current width plus 150,
                // with a height of 30. Initialize runs last, after the children and the sizes are
                // set.
                containerB.MaximumSize = new Size(standart.Width + 150, 30);
                containerB.Width = 600;
                containerB.Initialize();
                return containerB;
            }));
            page.Add(new ParameterPageSeparator(null, 1));            
                
            // The list gets its own custom control, after a one-unit separator, so it sits below
            // the button strip.
            page.Add(new ParameterPageCustomControl(() =>
            {
                return    GetLangeliaiControl();

            }));
        }

        protected override void RefreshUserParameters(ParametersPageMemberCollection page)
        {
            base.RefreshUserParameters(page);

        }

        /// <summary>
        /// Same order as on the other Langeliai page: Initialize and BeginEdit on the editor before
        /// the controller wraps it, then the descriptor is initialized and its control is cast to
        /// IUiContainer.
        /// </summary>
        private IUiControl GetLangeliaiControl()
        {

            editor = new LangelVDEditor(MuitineApplication.Environment);
            editor.Initialize();
            editor.BeginEdit();

            controller = new LangeliaiVDUiModelController(this.Factory, editor);
            descriptor = new LangeliaiVDListDescriptor(controller);

            descriptor.Initialize(this.Factory);
            container = descriptor.GetControl() as IUiContainer;

            // Height is capped at 1020, and auto sizing is turned off while drawing is suspended.
            container.MaximumSize = new Size(600, 1020);
            container.SuspendDrawing();
            container.AutoSize = false;
            container.ResumeDrawing();

            return container;
        }

        /// <summary>
        /// A dialog result of 1 replaces the editor with a new initialized one and passes it to
        /// controller.OnAtstatytiChanged. Any other result leaves everything as it was.
        /// </summary>
        private void ShowStandartOptions(object sender, EventArgs e)
        {
            var standart = UiWarnBox.Show(Lang.GetString("ArPriskirtiVDLangeliams"), Lang.GetString("Taipne"),
                Lang.GetString("MSG_DEMESIO"), UiMessageBoxIcon.Warning);
            if (standart == 1)
            {
                editor = new LangelVDEditor(MuitineApplication.Environment);
                editor.Initialize();
                controller.OnAtstatytiChanged(editor);
            }

          

        }

        /// <summary>
        /// Same flow as ShowStandartOptions, with a different prompt text.
        /// </summary>
        private void ShowAtstatytiOptions(object sender, EventArgs e)
        {
            var standart = UiWarnBox.Show(Lang.GetString("ArAtstatytiVDLangeliams"), Lang.GetString("Taipne"),
                Lang.GetString("MSG_DEMESIO"), UiMessageBoxIcon.Warning);
            if (standart == 1)
            {
                editor = new LangelVDEditor(MuitineApplication.Environment);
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

        /// <summary>
        /// After the base save, the editor is saved only if the list control was built. Unlike the
        /// other Langeliai page, it does not set MustReload or clear any cache.
        /// </summary>
        public override void AdditionalSaveAction()
        {
            base.AdditionalSaveAction();
            if (editor != null)
                editor.Save();
        }
    }
}
