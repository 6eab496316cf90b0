/*
 * Lays out the form rows for one header company. InitializeComponents lets the base set up first,
 * then adds five rows, each made of a translated label, the matching control taken from the
 * controller, and a UiModelNextLine that closes the row.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Customs.Bd.Header
{
    /// <summary>
    /// One company of a header company list: EORI code, name, addresses, AEO status and the goods
    /// it is given for.
    /// </summary>
    public class BdHeaderCompanyUiModelDescriptor : UiModelDescriptor<BdHeaderListUiModelController>
    {
        public BdHeaderCompanyUiModelDescriptor(BdHeaderListUiModelController controller) : base(controller)
        {
        }

        public BdHeaderCompanyUiModelDescriptor()
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            // Rows appear in the order of these calls, and every control is read from controller
            // here, so the controller must already hold CompanyControls and FprLstTextBox.
            Add(Lang.GetString("EORIKodas"), 1).Add(controller.CompanyControls.EoriModelControl).Add(new UiModelNextLine());
            Add(Lang.GetString("Pavadinimas"), 1).Add(controller.CompanyControls.Title1ModelControl).Add(new UiModelNextLine());
            Add(Lang.GetString("Adresas"), 1).Add(controller.CompanyControls.AddressesContainer).Add(new UiModelNextLine());
            Add(Lang.GetString("AEO"), 1).Add(controller.CompanyControls.AeoModelControl).Add(new UiModelNextLine());
            Add(Lang.GetString("Prekes"), 1).Add(controller.FprLstTextBox).Add(new UiModelNextLine());
        }
    }
}
