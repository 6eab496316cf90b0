/*
 * Builds the four address input controls for a CompanyData row and runs its save step.
 * InitializeControls creates a CompanyInputControls helper and wraps each field in a Lazy, so a
 * control is only built when its property is first read, which is normally when the descriptor
 * lays it out. Reading a property before InitializeControls has run throws, because the Lazy
 * fields are still null. Save makes no database call itself: it marks success, clears earlier
 * exceptions and raises AfterSave and the save event.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;
using System;
using System.Threading.Tasks;
using BD = Fendezo.Muitine.Customs.BD;
using Fendezo.Klevas.Core.Controls.Grid;

namespace Fendezo.Muitine.Customs.Bd
{
	public class AddressUiModelController : MuitineDocumentUiModelController<BD.Header.CompanyData>
	{
		CompanyInputControls<BD.Header.CompanyData> companyControls;

		/// <summary>
		/// Each of these is filled by InitializeControls; the property getters below dereference
		/// them without a null check.
		/// </summary>
		Lazy<UiModelControl> streetTextBox = null;
		Lazy<UiModelControl> cityTextBox = null;
		Lazy<UiModelControl> countryPicker = null;
		Lazy<UiModelControl> zipTextBox = null;

		public AddressUiModelController() : base()
		{

		}

		public AddressUiModelController(Factory factory, BD.Header.CompanyData dataSource) : base(factory, dataSource)
		{

		}

		public UiModelControl StreetTextBox => streetTextBox.Value;
		public UiModelControl CityTextBox => cityTextBox.Value;
		public UiModelControl CountryPicker => countryPicker.Value;
		public UiModelControl ZipTextBox => zipTextBox.Value;


		protected override void InitializeControls()
		{
			base.InitializeControls();

			companyControls = new CompanyInputControls<BD.Header.CompanyData>(DataSource, this);

			// The boolean argument is true for every field, and each field is looked up by its
			// column key in the CompanyData row.
			streetTextBox = new Lazy<UiModelControl>(() => GetModelControlEx("GatveNr", () => companyControls.StreetTextBox, true));
			cityTextBox = new Lazy<UiModelControl>(() => GetModelControlEx("Miestas", () => companyControls.CityTextBox, true));
			countryPicker = new Lazy<UiModelControl>(() => GetModelControlEx("Salis", () => companyControls.CountryPicker, true));
			zipTextBox =  new Lazy<UiModelControl>(() => GetModelControlEx("Indeksas", () => companyControls.ZipTextBox, true));
		}

		public override async Task Save()
		{
			try
			{
				await Task.CompletedTask;
				IsSaveActionSuccess = true;

				ClearExceptions();

				OrmEntityRowCore dataRow = OriginalDataSource as OrmEntityRowCore;

				AfterSave();
				PerformSaveEvent();
			}
			catch (OrmErrorHandlerException ex)
			{
				// ORM errors are passed on to the caller, while any other exception is shown in a
				// message box and not rethrown.
				IsSaveActionSuccess = false;
				throw ex;
			}
			catch (Exception ex)
			{
				UiExceptionBox.Show(ex);
				IsSaveActionSuccess = false;
			}
			finally
			{
				// Runs on every path, so collected exceptions are shown even after a rethrow.
				ShowExceptions();
			}
		}
	}
}
