using Fendezo.Muitine.Core.Document;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using System.Drawing;

namespace Fendezo.Muitine.Customs.APS.Descriptors
{
    /// <summary>
    /// Eiga 6-4-1
    /// </summary>
    public class Part6UiModelDescriptor : MuitineDocumentUiModelDescriptor<ApsDocumentUiModelController>
    {
        public Part6UiModelDescriptor(ApsDocumentUiModelController controller) : base(controller) {
        }

        public Part6UiModelDescriptor() : base() { }

        /// <summary>
        /// The signing section holds only two captions: the heading at y 5 and, on the row below it,
        /// the smaller text indented to x 25.
        /// </summary>
        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            Add(controller.GetDocumentCaption(Lang.GetString("IsipareigojimaiPasirasant")), new Rectangle(5, 5, 550, 20));
            Add(controller.GetDocumentCaption(Lang.GetString("PardavejasPatvirtina"), 8, 0), new Rectangle(25, 25, 550, 20));
        }
    }
}
