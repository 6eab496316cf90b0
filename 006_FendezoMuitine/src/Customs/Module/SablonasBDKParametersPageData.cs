/*
 * Builds a customs-module parameters page from four members: a panel with two buttons, an embedded
 * BDK template editor, and two caption text boxes bound to module parameters. The editor and
 * controller fields are first set when the page asks for the template control through
 * GetSablonasControl. Both buttons ask for confirmation and, on a result of 1, build and
 * initialize a new BDKSablonEditor and pass it to the existing controller through
 * OnAtstatytiChanged. The click handlers therefore need GetSablonasControl to have run first,
 * because they use controller without creating it.
 */
using System;
using System.Data;

using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Parameters;

using Fendezo.Muitine.Customs.Bd.Configure;
using Fendezo.Muitine.Core.Application;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Parameters;

namespace Fendezo.Muitine.Customs.Module
{
	public class SablonasBDKParametersPageData : ParametersPageData
	{
		/// <summary>
		/// Set in the constructor with an "as" cast, so it is null when Module is not a
		/// CustomsModule; DefineUserParameters reads it for the two text members.
		/// </summary>
		private CustomsModule module;

		/// <summary>
		/// Replaced by GetSablonasControl and by each confirmed button click, so it always holds
		/// the latest editor.
		/// </summary>
		private BDKSablonEditor editor;
		private SablonasBDKUiModelController controller;

		/// <summary>
		/// Leaves module, editor and controller null.
		/// </summary>
		public SablonasBDKParametersPageData() { }

		public SablonasBDKParametersPageData(ParametersModuleTree rootNode)
			: base(rootNode, UiSystem.Instance.Factory, (ModuleEngineCore)MuitineApplication.Environment.CustomsModule, "BdkParametrai", Lang.GetString("Sablonas"))
		{
			module = this.Module as CustomsModule;
		}

		protected override void DefineUserParameters(ParametersPageMemberCollection page)
		{
			// The lambda is stored and runs later, when the page builds its controls, so the
			// handlers attach at that time.
			page.Add(new ParameterPageCustomControl(() =>
			{
				IUiContainer panel = Factory.UserInterface.Containers.Panel;
				panel.AutoSize = false;

				IUiBindableControl buttonStandart = Factory.UserInterface.Buttons.Button;
				buttonStandart.Text = Lang.GetString("Standart");
				buttonStandart.Click += ShowStandartOptions;
				buttonStandart.MaximumSize = new System.Drawing.Size(100, 22);
				buttonStandart.UiDockStyle = UiDockStyle.Left;
				buttonStandart.AutoSize = false;

				IUiBindableControl buttonAtstatyti = Factory.UserInterface.Buttons.Button;
				buttonAtstatyti.Text = Lang.GetString("Atstatyti");
				buttonAtstatyti.Click += ShowAtstatytiOptions;
				buttonAtstatyti.MaximumSize = new System.Drawing.Size(100, 22);

				panel.AddControl(buttonStandart);
				panel.AddControl(buttonAtstatyti);

				// Reads the width of the first button after its own settings, and limits the panel
				// to that width plus 150 and to the buttons' height of 22.
				panel.MaximumSize = new System.Drawing.Size(buttonStandart.Width + 150, 22);
				panel.Width = 600;

				// Runs after both buttons are added to the panel.
				panel.Initialize();

				return panel;

			}));
			page.Add(new ParameterPageCustomControl(() =>
			{
				return GetSablonasControl();
			}));
			page.Add(new ParameterValueUiModelControl<String>(Factory, module._PagalSabl, null, () => Factory.UserInterface.TextBoxes.CaptionTextBox, false, 100));
			page.Add(new ParameterValueUiModelControl<String>(Factory, module._AutoVisoms, null, () => Factory.UserInterface.TextBoxes.CaptionTextBox, false, 100));
		}

		protected override void RefreshUserParameters(ParametersPageMemberCollection page)
		{
			base.RefreshUserParameters(page);
		}

		private IUiControl GetSablonasControl()
		{
			editor = new BDKSablonEditor(MuitineApplication.Environment);
			editor.Initialize();

			// One controller wraps the editor here; the button handlers later give this same
			// controller new editors.
			controller = new SablonasBDKUiModelController(Factory, editor);

			SablonasBDKDescriptor uiModelDescriptor = new SablonasBDKDescriptor(controller);
			// Screen elements are updated before the descriptor is initialized and asked for its
			// control.
			uiModelDescriptor.Controller.UpdateScreenElements();
			uiModelDescriptor.Initialize(Factory);
			// The hard cast throws if the descriptor's control is not an IUiContainer.
			IUiContainer result = (IUiContainer)uiModelDescriptor.GetControl();

			// Drawing is suspended while the size is set and resumed afterwards.
			result.SuspendDrawing();

			result.AutoSize = false;
			result.Size = new System.Drawing.Size(100, 350);

			result.ResumeDrawing();

			return result;
		}

		private void ShowStandartOptions(object sender, EventArgs e)
		{
			var result = UiWarnBox.Show(Lang.GetString("ArPriskirtiStandartinesBDK"), Lang.GetString("Taipne"), Lang.GetString("MSG_DEMESIO"), UiMessageBoxIcon.Question);

			// Only a result of 1 goes on; any other answer leaves the editor as it was.
			if (result == 1)
			{
				editor = new BDKSablonEditor(MuitineApplication.Environment);
				editor.Initialize();
				// A null controller here, when the template control was never built, throws
				// NullReferenceException.
				controller.OnAtstatytiChanged(editor);
			}
		}

		private void ShowAtstatytiOptions(object sender, EventArgs e)
		{
			var result = UiWarnBox.Show(Lang.GetString("ArAtstatytiPradiniusBDK"), Lang.GetString("Taipne"),
			Lang.GetString("MSG_DEMESIO"), UiMessageBoxIcon.Question);

			if (result == 1)
			{
				editor = new BDKSablonEditor(MuitineApplication.Environment);
				editor.Initialize();
				controller.OnAtstatytiChanged(editor);
			}
		}

		/// <summary>
		/// The server and supervisor levels add no members to this page.
		/// </summary>
		protected override void DefineServerParameters(ParametersPageMemberCollection page) { }

		protected override void DefineSupervisorParameters(ParametersPageMemberCollection page) { }
	}
}
