/*
 * Simple edit form whose data descriptor comes from an optional callback given the form's
 * controller. Building the form also creates a controls dispatcher for it, and the form raises
 * AfterFormLoad once the base load has finished.
 */
using Fendezo.Klevas.Core.Controls;
using System;

namespace Fendezo.Muitine.Core.Controls.Forms
{
    public class MuitineEditForm : UiModelSimpleEditForm, IMuitineDocumentHolder
    {
        private Func<IUiModelController, IUiModelDescriptor> descriptorGetter;
        private MuitineControlsDispatcher controlsDispatcher = null;
        public MuitineEditForm(Func<IUiModelController, IUiModelDescriptor> descriptorGetter = null) { this.descriptorGetter = descriptorGetter; }
        public MuitineControlsDispatcher ControlsDispatcher => controlsDispatcher;
        public string Title => "";
        public event EventHandler AfterFormLoad;
        public override IUiControl GetControl()
        {
            var form = base.GetControl() as IUiForm;
            // The dispatcher is rebuilt each time GetControl runs, so ControlsDispatcher stays
            // null until the form is built. The controller is passed in only if it implements
            // IMuitineControlsFactory; otherwise null is passed.
            controlsDispatcher = new MuitineControlsDispatcher(form, Controller as IMuitineControlsFactory);
            return form;
        }
        public override void OnAfterFormLoad()
        {
            base.OnAfterFormLoad();
            // The event fires after the base load, with UiForm as the sender.
            if (AfterFormLoad != null)
                AfterFormLoad(UiForm, new EventArgs());
        }
        protected override IUiModelDescriptor GetDataDescriptor()
        {
            // The getter is optional in the constructor; without it no descriptor is built.
            var result = descriptorGetter?.Invoke(Controller);
            // The descriptor is initialized with the form's Factory before it is returned; a null
            // result passes straight through.
            result?.Initialize(Factory);
            return result;
        }
    }
}
