/*
 * Lays out a document-number edit form. After the base components it adds the controller's
 * document code picker and a 250-wide "numeris" text box, each on its own row.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Basic.Classification;

namespace Fendezo.Muitine.Basic.UserDB
{
    public class DokumentuNumeriaiUiModelDescriptor : ClassificationUiModelDescriptor
    {
        public DokumentuNumeriaiUiModelDescriptor(IUiModelController controller) : base(controller as DokumentuNumeriaiUiModelController) { }

        protected override void InitializeComponents()
        {
            // The cast is taken before the base components are added. A controller of any other
            // type gives null here, and reading DocumentCodePicker then throws a
            // NullReferenceException.
            DokumentuNumeriaiUiModelController classificationController = controller as DokumentuNumeriaiUiModelController;
            base.InitializeComponents();

            Add(classificationController.DocumentCodePicker).Add(new UiModelNextLine());
            Add(controller.GetTextBox("numeris", 250, true)).Add(new UiModelNextLine());
        }
    }
}
