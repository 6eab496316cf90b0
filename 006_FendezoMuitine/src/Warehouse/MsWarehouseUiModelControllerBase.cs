/*
 * Generic base controller for warehouse document screens whose row type derives from MsHead. It
 * declares the shared header controls as Lazy fields, each built on first read of its property
 * from the base class's caption, date, picker and text box helpers bound to the row.
 * InitializeControls also wires up the owner company: it forces OwnerControls into existence,
 * attaches its picker event, hooks the organisation picker dialog and sets the default user
 * database. UpdateScreenElements later applies the edit mode to the editable controls only,
 * leaving captions and the procedure picker as they are.
 */
using System;

using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;

using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Controls;

using Fendezo.Muitine.Customs.Bd;
using Fendezo.Klevas;


using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Basic.UserDB;
using Fendezo.Muitine.Basic.UserDB.Organizacijos;
using System.Text;

namespace Fendezo.Muitine.Warehouse
{
	public class MsWarehouseUiModelControllerBase<T>
		: MuitineUiModelController<T> where T : MsHead, new()
	{
		private Lazy<IUiControl> referenceCaptionTextBox;
		private Lazy<IUiControl> createdCaptionTextBox;
		private Lazy<IUiControl> consignmentDateBox;
		private Lazy<IUiControl> currencyCaptionTextBox;
		private Lazy<IUiControl> procedureCaptionTextBox;
		private Lazy<IUiControl> procedurePicker;
		private Lazy<IUiBindableControl> declarationCodePicker;
		private Lazy<IUiControl> declarationMrnTextBox;
		private Lazy<IUiControl> declarationDateBox;
		private Lazy<IUiControl> activeGoodCaptionTextBox;
		private Lazy<IUiControl> declarationKindCaptionTextBox;
		private Lazy<IUiControl> registrationCaptionTextBox;
		private Lazy<IUiControl> procedureRequestedTextBox;
		private Lazy<IUiControl> procedurePreviousTextBox;
		private Lazy<IUiControl> procedureCaptionBox;
		private Lazy<IUiControl> eoriCaptionBox;
		private Lazy<IUiControl> ownerCaptionBox;
		/// <summary>
		/// Unlike the other fields, this one is read at the end of InitializeControls, so in effect
		/// it is created eagerly.
		/// </summary>
		private Lazy<CompanyInputControls<T>> ownerControls;

		private Factory factory;
		public MsWarehouseUiModelControllerBase() { }

		public MsWarehouseUiModelControllerBase(Factory factory, IOrmDataRow dataSource) : base(factory, dataSource)
		{
		}

		/// <summary>
		/// Only this constructor stores the private factory field. It calls the base constructor
		/// without a factory or row, unlike the two-argument constructor.
		/// </summary>
		public MsWarehouseUiModelControllerBase(Factory factory) : base()
		{
			this.factory = factory;
		}


		public IUiControl ReferenceCaptionTextBox => referenceCaptionTextBox.Value;
		public IUiControl CreatedCaptionTextBox => createdCaptionTextBox.Value;
		public IUiControl ConsignmentDateBox => consignmentDateBox.Value;
		public IUiControl CurrencyCaptionTextBox => currencyCaptionTextBox.Value;
		public IUiControl ProcedureCaptionTextBox => procedureCaptionTextBox.Value;
		public IUiControl ProcedurePicker => procedurePicker.Value;
		public IUiBindableControl DeclarationCodePicker => declarationCodePicker.Value;
		public IUiControl DeclarationMrnTextBox => declarationMrnTextBox.Value;
		public IUiControl DeclarationDateBox => declarationDateBox.Value;
		public IUiControl ActiveGoodCaptionTextBox => activeGoodCaptionTextBox.Value;
		public IUiControl DeclarationKindCaptionTextBox => declarationKindCaptionTextBox.Value;
		public IUiControl RegistrationCaptionTextBox => registrationCaptionTextBox.Value;
		public IUiControl ProcedureRequestedTextBox => procedureRequestedTextBox.Value;
		public IUiControl ProcedurePreviousTextBox => procedurePreviousTextBox.Value;
		public IUiControl ProcedureCaptionBox => procedureCaptionBox.Value;
		public IUiControl EoriCaptionBox => eoriCaptionBox.Value;
		public IUiControl OwnerCaptionBox => ownerCaptionBox.Value;
		public CompanyInputControls<T> OwnerControls => ownerControls.Value;


		protected override void InitializeControls()
		{
			referenceCaptionTextBox = new Lazy<IUiControl>(
					() => GetDocumentCaption(Lang.GetString("Numeris") + ":", size: 300));

			createdCaptionTextBox = new Lazy<IUiControl>(
					() => GetDocumentCaption(Lang.GetString("MrnData") + ":"));

			consignmentDateBox = new Lazy<IUiControl>(
				() => GetDocumentDateBox(DataSource.ConsignmentDate)
			);

			currencyCaptionTextBox = new Lazy<IUiControl>(() => GetDocumentCaption(Lang.GetString("Valiuta") + ":"));

			procedureCaptionTextBox = new Lazy<IUiControl>(
					() => GetDocumentCaption(Lang.GetString("TaikomaProcedura") + ":"));

			procedurePicker = new Lazy<IUiControl>(
					() =>
					{
						var procedurePicker =
								GetEnumPicker<WarehouseProcedure>(Lang.GetString("TaikomaProcedura"),
									DataSource, "StorageProcedure", name => name.ToTitle(), 330);

						var sa = procedurePicker.GetControl();
						// Removed from the tab order, so keyboard navigation skips the procedure
						// picker.
						sa.TabStop = false;
						return sa;
					});
			declarationCodePicker = new Lazy<IUiBindableControl>(
					() => GetDocumentPicker(DataSource.DeclarationCode));
			declarationMrnTextBox = new Lazy<IUiControl>(
				() =>
				{
					var control = GetDocumentTextBox(DataSource.DeclarationMrn);
					control.Width = 200;
					return control;
				});

			declarationDateBox = new Lazy<IUiControl>(
				() => GetDocumentDateBox(DataSource.DeclarationDate)
			);

			declarationKindCaptionTextBox = new Lazy<IUiControl>(
					() => GetDocumentCaption(Lang.GetString("Rinkinys001")));

			activeGoodCaptionTextBox = new Lazy<IUiControl>(
					() => GetDocumentCaption(Lang.GetString("AktyviuPrekiuSk")));

			registrationCaptionTextBox = new Lazy<IUiControl>(
					() => GetDocumentCaption(Lang.GetString("RegNr")));

			procedureCaptionBox = new Lazy<IUiControl>(
					() => GetDocumentCaption(Lang.GetString("ProcedL371"), size: 80));

			procedureRequestedTextBox = new Lazy<IUiControl>(
					() => GetDocumentPicker(DataSource.ProcedureRequested));

			eoriCaptionBox = new Lazy<IUiControl>(
					() => GetDocumentCaption(Lang.GetString("EORI"), size: 80));

			procedurePreviousTextBox = new Lazy<IUiControl>(
					() => GetDocumentPicker(DataSource.PreviousProcedure));

			ownerCaptionBox = new Lazy<IUiControl>(
					() => GetDocumentCaption(Lang.GetString("Savininkas")));


			ownerControls = new Lazy<CompanyInputControls<T>>(
					() =>
					{
						CompanyInputControls<T> ownerControls = new CompanyInputControls<T>(
							((WarehouseTable)dataSource).OwnerOfConsignment, this);
						return ownerControls;
					});


			// Reading OwnerControls here creates the company controls at once, so the event
			// attachment and DefaultUserDb apply to the same instance the property returns later.
			OwnerControls.AttachAfterCompanyPickerEvent();
			AttachCompanyPickers(((WarehouseTable)dataSource).OwnerOfConsignment);
			OwnerControls.DefaultUserDb = "LT";
		}

		private void AttachCompanyPickers(WarehouseCompany companyData)
		{
			companyData.AlwaysPerformValidation = true;
			// The request handler is added only when the data reports none attached, so running
			// InitializeControls again does not stack duplicate dialogs on one company object.
			if (companyData.HomeCompanyPickerRequestIsEmpty)
				companyData.HomeCompanyPickerRequest += (DataSourceEventArgs eventArgs) =>
				{
					// Each request opens a dialog built from an OrgaListPickerUiModeForm<orgalie>.
					// The form is initialised with the request's event arguments and given a
					// factory that wraps its arguments in an OrgalieEditUiModelDescriptor.
					UiSystem.ShowDialog(() =>
					{
						var moduleEditForm =
								new OrgaListPickerUiModeForm<orgalie>(
									args => new OrgalieEditUiModelDescriptor(args));
						moduleEditForm.Initialize(UiSystem.Instance.Factory, eventArgs);
						return ((UiModelControlsContainer)moduleEditForm).
									GetControl() as IUiForm;
					});
				};
		}

		public override void UpdateScreenElements()
		{
			base.UpdateScreenElements();
			// Reading each property here also builds any control not yet created. Only these
			// editable inputs and the owner's EORI box follow IsEditMode.
			ConsignmentDateBox.IsEditMode = IsEditMode;
			DeclarationCodePicker.IsEditMode = IsEditMode;
			DeclarationMrnTextBox.IsEditMode = IsEditMode;
			DeclarationDateBox.IsEditMode = IsEditMode;
			ProcedureRequestedTextBox.IsEditMode = IsEditMode;
			ProcedurePreviousTextBox.IsEditMode = IsEditMode;
			OwnerControls.EoriNrTextBox.IsEditMode = IsEditMode;
		}
	}
}
