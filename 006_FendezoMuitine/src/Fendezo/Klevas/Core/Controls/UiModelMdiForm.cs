using Fendezo.Klevas.Core.Menu;

namespace Fendezo.Klevas.Core.Controls
{
    /// <summary>
    /// Model of the main window: an MDI window whose ribbon is built from the menu descriptor
    /// GetMenuDescriptor gives; the window asks for a new descriptor each time it refreshes its
    /// menu.
    /// </summary>
    public abstract class UiModelMdiForm : UiModelForm
    {
        protected UiModelMdiForm()
        {
            UiFormStyle = UiFormStyle.MdiMainWindow;
            ShowInTaskbar = true;
        }

        protected abstract MenuDescriptorCore GetMenuDescriptor();

        protected override IUiForm CreateForm()
        {
            return Factory.UserInterface.Forms.MdiForm;
        }

        public override IUiControl GetControl()
        {
            IUiMdiForm form = (IUiMdiForm)base.GetControl();
            form.MenuDescriptorGetter = GetMenuDescriptor;
            form.RefreshMenu();
            return form;
        }
    }
}
