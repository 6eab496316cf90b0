/*
 * Lays out the address editor as four rows (street, city, country, postal code), each followed by
 * a line break. Reading each controller property here is what first creates its lazily built
 * control.
 */
using Fendezo.Muitine.Core.Controls;

using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using System.Windows.Forms;

namespace Fendezo.Muitine.Customs.Bd
{
	public class AddressUiModelDescriptor : UiModelDescriptor<AddressUiModelController>
	{
		public AddressUiModelDescriptor(AddressUiModelController controller) : base(controller)
		{

		}

		protected override void InitializeComponents()
		{
			base.InitializeComponents();
			
			//Gatve
			this.Add(controller.StreetTextBox).Add(new UiModelNextLine());

			//Miestas
			this.Add(controller.CityTextBox).Add(new UiModelNextLine());

			//Salis
			this.Add(controller.CountryPicker).Add(new UiModelNextLine());

			//Pasto kodas
			this.Add(controller.ZipTextBox).Add(new UiModelNextLine());
		}

	}
}
