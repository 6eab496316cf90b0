/*
 * Lays out the document header with controls taken from the passed ApsDocumentUiModelController. A
 * large title caption comes first, then one row holding series, number and date, each field
 * preceded by its caption. The trader box spans beneath that row, with a tooltip label under it.
 * The class derives directly from MuitineDocumentUiModelDescriptor, so unlike the seller and buyer
 * panels it gets no border or group caption box.
 */
using Fendezo.Muitine.Customs.APS;
using Fendezo.Muitine.Core.Document;
using Fendezo.Klevas.Core.Controls;
using System.Text;

namespace Fendezo.Muitine.Customs.APS.Descriptors
{
    /// <summary>
    /// This is the header of the form
    /// </summary>
    public class Part1UiModelDescriptor : MuitineDocumentUiModelDescriptor<ApsDocumentUiModelController>
    {
        public Part1UiModelDescriptor(ApsDocumentUiModelController controller) : base(controller)
        {
        }

        public Part1UiModelDescriptor() : base()
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            Add(controller.GetDocumentCaption(Klevas.Lang.GetString("TrPriemonesPirkimoPardavimo"), 12, 0), new System.Drawing.Rectangle(150, 8, 550, 21));
            Add(controller.GetDocumentCaption(Klevas.Lang.GetString("Serija"), 8,0), new System.Drawing.Rectangle(100, 40, 50, 21));
            // Each label sits just left of its field. For example, the series caption spans x 100
            // to 150 and its box starts at 152. The trader box starts at the same x 152 and ends
            // at 563, where the date box also ends.
            Add(controller.NotesSeriesTextBox, new System.Drawing.Rectangle(152, 40, 50, 20));
            Add(controller.GetDocumentCaption(Klevas.Lang.GetString("Numeris"), 8,0), new System.Drawing.Rectangle(222, 40, 50, 21));
            Add(controller.NumberTextBox, new System.Drawing.Rectangle(274, 40, 150, 20));
            Add(controller.GetDocumentCaption(Klevas.Lang.GetString("MrnData"),8, 0), new System.Drawing.Rectangle(426, 40, 50, 21));
            Add(controller.DateTextBox, new System.Drawing.Rectangle(478, 40, 85, 20));
            Add(controller.TraderTextBox, new System.Drawing.Rectangle(152, 62, 411, 20));
            Add(controller.GetDocumentToolTip(Klevas.Lang.GetString("PrekybosImonesPavadinimas"), 8, 0), new System.Drawing.Rectangle(285, 82, 50, 21));

        }
    }
}
