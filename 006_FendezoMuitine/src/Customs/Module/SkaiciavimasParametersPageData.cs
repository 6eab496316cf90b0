/*
 * Builds the calculation parameters page for the customs module: separators, a title text, five
 * checkboxes bound to Int32 module parameters, one Boolean parameter and a button. The button
 * opens a modal dialog that lists pal_norm rows. The rows are loaded on each click and saved once
 * the dialog closes. All members are defined at the user level, and the server and supervisor
 * levels stay empty.
 */
using System;
using System.Data;

using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Parameters;

using Fendezo.Muitine.Customs.Bd.Configure;
using Fendezo.Muitine.Core.Application;

using Fendezo.Muitine.Customs.KompPalukanuNormos;

using Fendezo.Muitine.Customs;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Klevas.Core.Parameters;

namespace Fendezo.Muitine.Customs.Module
{
	public class SkaiciavimasParametersPageData : ParametersPageData
	{
		/// <summary>
		/// Obtained by an "as" cast in the constructor; a null value would make
		/// DefineUserParameters throw when it reads the module fields.
		/// </summary>
		private CustomsModule module;

		public SkaiciavimasParametersPageData() { }

		public SkaiciavimasParametersPageData(ParametersModuleTree rootNode)
			: base(rootNode, UiSystem.Instance.Factory, (ModuleEngineCore)MuitineApplication.Environment.CustomsModule, "BdParametrai", Lang.GetString("Skaiciavimas"))
		{
			module = this.Module as CustomsModule;
		}

		protected override void DefineUserParameters(ParametersPageMemberCollection page)
		{

			// A titled separator starts the tax calculation group, and the untitled one after it
			// spaces out the rows.
			page.Add(new ParameterPageSeparator(Lang.GetString("MokesciuApskaiciavimas"), 1));

			page.Add(new ParameterPageSeparator(null, 1));

			page.Add(new ParameterValueUiModelControl<String>(Factory, module.Lbl19, Lang.GetString("NuliniTarifa"), () => Factory.UserInterface.TextBoxes.TitleTextBox, false, 140));

			// Each zero-rate flag is an Int32 parameter shown as a checkbox with its own caption
			// and the same width argument of 140 as the title above.
			page.Add(new ParameterValueUiModelControl<Int32>(Factory, module._mui_nor0, Lang.GetString("ImportoMuitais"), () => Factory.UserInterface.CheckBoxes.CheckBox, false, 140) { HasCaption = true });

			page.Add(new ParameterValueUiModelControl<Int32>(Factory, module._akc_nor0, Lang.GetString("Akcizu"), () => Factory.UserInterface.CheckBoxes.CheckBox, false, 140) { HasCaption = true });

			page.Add(new ParameterValueUiModelControl<Int32>(Factory, module._pvm_nor0, Lang.GetString("PridetiniuVMokesciu"), () => Factory.UserInterface.CheckBoxes.CheckBox, false, 140) { HasCaption = true });

			page.Add(new ParameterPageSeparator(null, 1));

			// These two checkboxes leave out the width argument, so the control's default applies.
			page.Add(new ParameterValueUiModelControl<Int32>(Factory, module._akc_nul, Lang.GetString("ItrauktiAkciza"), () => Factory.UserInterface.CheckBoxes.CheckBox, false) { HasCaption = true });

			page.Add(new ParameterValueUiModelControl<Int32>(Factory, module._pvm_atl, Lang.GetString("SkaiciuotiPvm"), () => Factory.UserInterface.CheckBoxes.CheckBox, false) { HasCaption = true });

			page.Add(new ParameterPageSeparator(Lang.GetString("MForma"), 1));
			// The Boolean overload gets only the factory, the parameter and a caption.
			page.Add(new ParameterValueUiModelControl<Boolean>(Factory, module._KursSkolData, Lang.GetString("PagalSkolosData")));

			// Building is deferred, so the button and its Click handler are created only when the
			// page builds its controls.
			page.Add(new ParameterPageCustomControl(() => GetNormaButtonControl()));
		}

		/// <summary>
		/// Builds a single button opening the interest-rate list, the last member of the page.
		/// </summary>
		private IUiControl GetNormaButtonControl()
		{
			// The panel keeps AutoSize off, and the button is held to 150 by 22.
			IUiContainer panel = Factory.UserInterface.Containers.Panel;
			panel.AutoSize = false;

			IUiBindableControl buttonNormos = Factory.UserInterface.Buttons.Button;
			buttonNormos.Text = Lang.GetString("PalukanuNormos");
			buttonNormos.MaximumSize = new System.Drawing.Size(150, 22);
			buttonNormos.Click += ShowNormaOptions;
			buttonNormos.AutoSize = false;

			panel.AddControl(buttonNormos);

			panel.Initialize();

			return panel;
		}

		private void ShowNormaOptions(object sender, EventArgs e)
		{

			// Each click loads the list again from MuitineApplication.Environment, so the dialog
			// shows the stored rows.
			var nors = new OrmEntityRow().GetList<pal_norm>(MuitineApplication.Environment);

			// The list descriptor is built over nors.View, so edits made in the dialog change the
			// nors list that is saved afterwards.
			PalNormUiModelListDescriptor listDescriptor = new PalNormUiModelListDescriptor(nors.View);
			listDescriptor.Initialize(Factory);

			IUiForm form = Factory.UserInterface.Forms.ResizableDialogForm;
			IUiControl control = listDescriptor.GetControl();
			control.UiDockStyle = UiDockStyle.Fill;
			form.UiControls.Add(control);
			form.Size = new System.Drawing.Size(300, 1500);

			form.Initialize();
			// Blocks until the dialog closes.
			form.UiShowDialog();

			// Save runs after every close of the dialog, because the dialog's result is not
			// checked.
			nors.Save();
		}

		protected override void DefineServerParameters(ParametersPageMemberCollection page) { }

		protected override void DefineSupervisorParameters(ParametersPageMemberCollection page) { }
	}
}
