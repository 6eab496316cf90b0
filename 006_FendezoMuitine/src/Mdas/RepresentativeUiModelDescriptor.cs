/*
 * Lays out the representative edit form row by row from the controls the controller exposes, with
 * group separators between sections. Edit mode is switched on first, and the broker row appears
 * only for data that is not external.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Customs.Bd;

namespace Fendezo.Muitine.Mdas
{
    public class RepresentativeUiModelDescriptor : UiModelDescriptor<RepresentativeUiModelController>
    {
        public RepresentativeUiModelDescriptor(RepresentativeUiModelController controller) : base(controller)
        { }

        public RepresentativeUiModelDescriptor()
        { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            // Set before any control is added, so the form is built in edit mode.
            controller.IsEditMode = true;
            // Reading BrokerCheckBox here is what creates that control. External data never reads
            // the property, so its checkbox is never built.
            if (!controller.DataSource.IsExternal)
                Add(controller.BrokerCheckBox).Add(new UiModelNextLine());
            Add(new UiModelGroupSimple());
            Add(controller.RinTextBox).Add(controller.AdministratorCheckBox).Add(controller.ActiveCheckBox).Add(new UiModelNextLine());
            Add(new UiModelGroupSeparator());
            Add(controller.NameTextBox).Add(new UiModelNextLine());
            Add(controller.LastNameTextBox).Add(new UiModelNextLine());
            Add(new UiModelGroupSeparator(Lang.GetString("Adresas")));
            Add(controller.StreetTextBox, 4).Add(new UiModelNextLine());
            // Country, a "-" item, zip and city all share one row.
            Add(controller.CountryPicker).Add("-", 1).Add(controller.ZipTextBox).Add(controller.CityTextBox).Add(new UiModelNextLine());
            Add(new UiModelGroupSeparator());
            Add(controller.CertTextBox).Add(controller.CertificateButtonsContainer).Add(new UiModelNextLine());
        }
    }
}
