/*
 * Fixed-size edit form for a D52 guarantee group: it builds a D52 controller in edit mode, lays it
 * out with the D52 descriptor, refreshes its controls whenever the document state changes, and
 * replaces the usual command bar with a single accept button.
 */
using System.Drawing;
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Customs.BD.Header;

namespace Fendezo.Muitine.Customs.Bd.Bnd23
{
	public class D52DataUiModelForm : MuitineEditForm
    {
        private IUiBindableControl saveButton;

        public D52DataUiModelForm() : base(controller => new D52DataUiModelDescriptor(controller as D52DataUiModelController))
        {
            UiFormStyle = UiFormStyle.Fixed;
            Text = Lang.GetString("L52GuaranteeNotValid");
        }
        protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
        {
            // Screen elements are refreshed before the controller is returned, so D52N already
            // reflects D52NC_RN's enabled state.
            var controller = new D52DataUiModelController(factory, dataSource as D52Group)
                {IsEditMode = true};
            controller.UpdateScreenElements();
            return controller;
        }

        public override void OnAfterFormLoad()
        {
            base.OnAfterFormLoad();
            var control = Controller as D52DataUiModelController;
            control.DocumentStateChanged += (sender, e) =>
			{
				ControlsDispatcher.Update();
			};
			// Forces one refresh right after load; later refreshes come from DocumentStateChanged.
			ControlsDispatcher.Update(true);
		}

        protected override IUiContainer GetCommandsContainer()
        {
            CommandsAlignment = ContentAlignment.BottomCenter;
            var ret = (IUiInputContainer) base.GetCommandsContainer();
            if (AdditionalBottomControl == null)
                ret.Initialize(1, ButtonsCountInBottomControl);

            ret = SetAdditionalButtonsAndReturnNewContainer(ret);
            saveButton = Factory.UserInterface.Buttons.Button;
            saveButton.Caption = Lang.GetString("Testi");
            saveButton.IsEditMode = Controller.IsEditMode;
            saveButton.Click += OnAcceptClick;
            AcceptButton = saveButton;
            // Removes whatever the earlier setup placed, leaving the save button, wired to
            // OnAcceptClick and used as the form's accept button, as the only control at cell 0,0.
            ret.ClearControls();
            ret.Set(saveButton, 0, 0);
            saveButton.TabIndex = 0;
            ret.AutoSize = true;
            return ret;
        }
    }
}
