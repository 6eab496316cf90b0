/*
 * Lays out the goods edit form for a Prek4UiModelController: a code box with its link on one line,
 * then the description box.
 */
using Fendezo.Klevas.Core.Controls;


namespace Fendezo.Muitine.Basic.UserDB
{
    public class Orgaprek4EditUiModelDescriptor : PrekEditUiModelDescriptor
    {
        public Orgaprek4EditUiModelDescriptor(IUiModelController controller) : base(controller as Prek4UiModelController)
        {
        }

        protected override void InitializeComponents()
        {
            // The controller is read as Prek4UiModelController to reach its code, link and
            // description controls.
            var x = controller as Prek4UiModelController;
            base.InitializeComponents();
            Add(x.KodasTextBox, false).Add(x.KodasLink, false).Add(new UiModelNextLine(),false);
            base.Add(x.DescriptionTextBox, 2, false).Add(new UiModelNextLine(), false);


        }
    }
}
