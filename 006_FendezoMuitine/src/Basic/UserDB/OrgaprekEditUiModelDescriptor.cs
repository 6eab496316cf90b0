/*
 * Lays out the goods edit form for a PrekUiModelController: the code box and link on one line,
 * then the description box and the warning box.
 */
using Fendezo.Klevas.Core.Controls;


namespace Fendezo.Muitine.Basic.UserDB
{
    public class OrgaprekEditUiModelDescriptor : PrekEditUiModelDescriptor
    {
        public OrgaprekEditUiModelDescriptor(IUiModelController controller) : base(controller as PrekUiModelController)
        {
        }

        protected override void InitializeComponents()
        {
            var x = controller as PrekUiModelController;
            base.InitializeComponents();
            Add(x.KodasTextBox, false).Add(x.KodasLink, false).Add(new UiModelNextLine(),false);
            // Description and warning use base.Add's overload with an extra argument, and each is
            // followed by its own line break.
            base.Add(x.DescriptionTextBox, 2, false).Add(new UiModelNextLine(), false);
            base.Add(x.WarningTextBox, 2, false).Add(new UiModelNextLine(), false);

        }     
      
    }
}
