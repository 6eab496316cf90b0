/*
 * Shows the customs module's default BD type settings as an editable BD type form.
 * DefineUserParameters copies the module's _defa_* values into the header of a new BDDocument and
 * embeds a form whose controller edits that header. AdditionalSaveAction copies the same header
 * fields back to the module, together with the ask-type flag. Saving reads dataSource, so it needs
 * DefineUserParameters to have run first.
 */
using System;

using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Parameters;

using Fendezo.Muitine.Customs.BD.Header;

using Fendezo.Muitine.Core.Parameters;
using Fendezo.Muitine.Core.Application;

using Fendezo.Muitine.Core.Controls;

using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.Bd;

namespace Fendezo.Muitine.Customs.Module
{
	public class TipasParametersPageData : ParametersPageData
	{ 
		private CustomsModule module;

		/// <summary>
		/// Shared by DefineUserParameters and AdditionalSaveAction; all edits on the page go to
		/// this header, and the module is updated only when saving.
		/// </summary>
		private BDHeader dataSource = null;
		private BdTypeUiModelController typeController = null;
		/// <summary>
		/// Created only when the form control gets its window handle.
		/// </summary>
		public MuitineControlsDispatcher controlsDispatcher = null;

		public TipasParametersPageData() { }

		public TipasParametersPageData(ParametersModuleTree rootNode)
			: base(rootNode, UiSystem.Instance.Factory, (ModuleEngineCore)MuitineApplication.Environment.CustomsModule, "BdParametrai", Lang.GetString("Tipas"))
		{
			module = this.Module as CustomsModule;
		}

		protected override void DefineUserParameters(ParametersPageMemberCollection page)
		{
			// IsPrepareDataExecuting is set through the initializer, before any header value is
			// copied in.
			BDDocument document = new BDDocument() { IsPrepareDataExecuting = true };
			dataSource = document.Header;
			// _defa_d013 pairs with D001, and AdditionalSaveAction copies the same pair back.
			dataSource.D001.Value = module._defa_d013.Value;

			dataSource.D3711Field.Value = module._defa_D3711.Value;
			dataSource.D3712Field.Value = module._defa_D3712.Value;

			dataSource.D003.Value = module._defa_D003.Value;
			dataSource.D004.Value = module._defa_D004.Value;
			dataSource.D005.Value = module._defa_D005.Value;

			dataSource.IsNtks.Value = module._defa_NCTS.Value;

			dataSource.Ds4.Value = module._defa_ds4.Value;
			dataSource.SimplificationType.Value = module._defa_SUPTIP.Value;
			// Validation mode is turned on only after all defaults have been loaded.
			dataSource.IsValidationMode = true;

			page.Add(new ParameterPageSeparator(null, 1));

			page.Add(new ParameterPageCustomControl(() =>
			{
				BdTypeUiModelController controller = new BdTypeUiModelController(Factory, dataSource) { IsEditMode = true };
				typeController = controller;
				controller.IsEditMode = true;
				controller.IsValidationEnabled = true;

				BdTypeUiModelDescriptor uiModelDescriptor = new BdTypeUiModelDescriptor(controller){ IsParametersMode = true };
				uiModelDescriptor.Initialize(Factory);
				var result = uiModelDescriptor.GetControl() as IUiContainer;
				result.AutoSize = false;
				// The size comes from the form's own dimensions, with a floor of 200 by 200.
				result.Size = result.GetDimensions();
				result.MinimumSize = new System.Drawing.Size(200, 200);
				result.UiDockStyle = UiDockStyle.Top;
				// The dispatcher is built once the handle exists. It runs Update(true) one time,
				// and then Update(false) on each DocumentStateChanged.
				result.HandleCreated += (object sender, EventArgs e) =>
				{
					controlsDispatcher = new MuitineControlsDispatcher(result, controller);
					controller.DocumentStateChanged += (s, args) => controlsDispatcher.Update(false);
					controlsDispatcher.Update(true);
				};
				return result;

			}));
		}

		public override void AdditionalSaveAction()
		{
			// The base save action runs before the module fields are overwritten from the header.
			base.AdditionalSaveAction();
			module._defa_d013.Value = dataSource.D001.Value;

			module._defa_D3711.Value = dataSource.D3711Field.Value;
			module._defa_D3712.Value = dataSource.D3712Field.Value;

			module._defa_D003.Value = dataSource.D003.Value;
			module._defa_D004.Value = dataSource.D004.Value;
			module._defa_D005.Value = dataSource.D005.Value;

			module._defa_NCTS.Value = dataSource.IsNtks.Value;

			module._defa_ds4.Value = dataSource.Ds4.Value;
			module._defa_SUPTIP.Value = dataSource.SimplificationType.Value;
			// The page's "ask on a new document" box, kept as the BD type dialog keeps it.
			if (typeController != null)
			{
				// WriteBinding pushes the checkbox state into the controller before AskBdType is
				// read and stored as 1 or 0.
				typeController.AskBdTypeCheckBox.WriteBinding();
				module._AllwaysAskBDtype.Value = typeController.AskBdType ? 1 : 0;
			}
		}

		/// <summary>
		/// Only user-level members exist on this page.
		/// </summary>
		protected override void DefineServerParameters(ParametersPageMemberCollection page) { }

		protected override void DefineSupervisorParameters(ParametersPageMemberCollection page) { }
	}
}
