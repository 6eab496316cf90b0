/*
 * Lays out the main page of an arrival from the controls of the shared IE07UiModelController. Each
 * chain of Add calls is one row, ended by a UiModelNextLine. Rows pair related fields: the MRN
 * with its date, the transport with its original value, and the customs office with the state. The
 * last row ends without a line break.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.TraderRegister.IE07;

namespace Fendezo.Muitine.Core.Messages
{
    /// <summary>
    /// Page of an arrival (IE07): the transit declaration, where the goods are and the arrival's
    /// state.
    /// </summary>
    public class IE07PreviewUiModelDescriptor : UiModelDescriptor<IE07UiModelController>
    {
        public IE07PreviewUiModelDescriptor(IE07UiModelController controller)
            : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            Add(controller.MrnTextBox, false).Add(controller.MrnDataTextBox, false).Add(new UiModelNextLine(), false);
            Add(controller.PsudVietaTextBox, false).Add(controller.PDataTextBox, false).Add(new UiModelNextLine(), false);
            Add(controller.SutBuvVietaTextBox, false).Add(controller.SutBuvVietosKodTextBox, false).Add(new UiModelNextLine(), false);
            // SupProcButton is the only button on this page, and it closes the fourth row.
            Add(controller.MuitSandTextBox, false).Add(controller.IgaliotaVietaTextBox, false).Add(controller.SupProcButton, false).Add(new UiModelNextLine(), false);
            Add(controller.TransportasTextBox, false).Add(controller.TransportasOriginalTextBox, false).Add(new UiModelNextLine(), false);
            Add(controller.MuitIstaigaTextBox, false).Add(controller.BukleTextBox, false).Add(new UiModelNextLine(), false);
            Add(controller.SheetNoTextBox, false).Add(controller.CCCPinTextBox, false);
        }
    }
}
