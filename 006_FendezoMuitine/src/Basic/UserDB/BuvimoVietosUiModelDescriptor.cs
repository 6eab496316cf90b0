/*
 * Builds an edit form that adds three text boxes, for the "kodas", "pavad" and "adres" fields,
 * after the base components. Each box is 200 wide and is followed by a line break, so each field
 * takes its own row.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic.Classification;

namespace Fendezo.Muitine.Basic.UserDB
{
    public class BuvimoVietosUiModelDescriptor : ClassificationUiModelDescriptor
    {
        /// <summary>
        /// The `as` cast hands the base a null controller when the given controller is not a
        /// ClassificationUiModelController.
        /// </summary>
        public BuvimoVietosUiModelDescriptor(IUiModelController controller) : base(controller as ClassificationUiModelController) { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            Add(controller.GetTextBox("kodas", 200, true)).Add(new UiModelNextLine());
            Add(controller.GetTextBox("pavad", 200, true)).Add(new UiModelNextLine());
            Add(controller.GetTextBox("adres", 200, true)).Add(new UiModelNextLine());
        }
    }
}
