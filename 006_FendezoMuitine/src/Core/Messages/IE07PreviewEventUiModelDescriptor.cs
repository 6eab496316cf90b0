/*
 * Lays out the page of an arrival that covers an event on the way, using the controls of the
 * shared IE07UiModelController. After the base components, it adds rows that each end with a
 * UiModelNextLine. First come the route event flags and the event place. Then come an incident
 * block and a reloading block, each opened by a UiModelGroupSimple. The last row, with the
 * container and seal number, has no line break after it.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.TraderRegister.IE07;

namespace Fendezo.Muitine.Core.Messages
{
    /// <summary>
    /// Page of an arrival (IE07) with the event on the way: the incident and the reloading.
    /// </summary>
    public class IE07PreviewEventUiModelDescriptor : UiModelDescriptor<IE07UiModelController>
    {
        public IE07PreviewEventUiModelDescriptor(IE07UiModelController controller)
            : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            Add(controller.RouteEventChk, false).Add(controller.EventRegisteredNtksChk, false).Add(new UiModelNextLine(), false);
            Add(controller.EventPlaceTextBox, false).Add(controller.EventCountryTextBox, false).Add(new UiModelNextLine(), false);
            // This group separates the incident fields from the route event rows above.
            Add(new UiModelGroupSimple(), false);
            Add(controller.EventIsIncidentChk, false).Add(controller.EventIncidentInfoTextBox, false).Add(new UiModelNextLine(), false);
            Add(controller.EventIncidentDateTextBox, false).Add(controller.EventIncidentPlaceTextBox, false).Add(controller.EventIncidentCountryTextBox, false).Add(new UiModelNextLine(), false);
            Add(controller.EventIncidentInstitutionTextBox, false).Add(new UiModelNextLine(), false);
            // A second group opens the reloading fields, so incident and reloading form separate
            // blocks.
            Add(new UiModelGroupSimple(), false);
            Add(controller.EventReloadDateTextBox, false).Add(controller.EventReloadPlaceTextBox, false).Add(controller.EventReloadCountryTextBox, false).Add(new UiModelNextLine(), false);
            Add(controller.EventReloadInstitutionTextBox, false).Add(new UiModelNextLine(), false);
            // The transport and its country share one row, under the reloading institution.
            Add(controller.EventReloadTransportTextBox, false).Add(controller.EventReloadTransportCountryTextBox, false).Add(new UiModelNextLine(), false);
            Add(controller.EventContainerTextBox, false).Add(controller.EventSealNoTextBox, false);
        }
    }
}
