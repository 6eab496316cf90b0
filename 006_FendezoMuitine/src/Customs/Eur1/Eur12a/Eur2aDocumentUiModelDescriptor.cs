/*
 * Assembles the Eur2a page by stacking its two part descriptors vertically, both bound to the same
 * Eur1DocumentUiModelController so they edit one document.
 */
namespace Fendezo.Muitine.Customs.Eur1.Eur12a
{
    using Fendezo.Muitine.Core.Document;
    using Fendezo.Klevas.Core.Controls;
    using System.Drawing;

    public class Eur2aDocumentUiModelDescriptor : MuitineDocumentUiModelDescriptor<Eur1DocumentUiModelController>
    {
        public Eur2aDocumentUiModelDescriptor(Eur1DocumentUiModelController controller) : base(controller)
        {
        }

        /// <summary>
        /// Parameterless constructor that passes no controller to the base.
        /// </summary>
        public Eur2aDocumentUiModelDescriptor()
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            Add(new Eur2a21UiModelDecriptor(controller), new Point(0, 0));
            // The second part starts at y = 288; the first part's lowest row ends at 258 + 21 =
            // 279, which leaves a 9 px margin.
            Add(new Eur2a22UiModelDecriptor(controller), new Point(0, 288));
        }
    }
}
