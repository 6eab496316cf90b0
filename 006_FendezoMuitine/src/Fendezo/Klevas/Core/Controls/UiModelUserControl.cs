using System;
using System.Linq;

namespace Fendezo.Klevas.Core.Controls
{
    /// <summary>
    /// Model of a composite control: CreateControl makes its container, ConfigureControl fills it.
    /// The control is made once, on the first GetControl.
    /// </summary>
    public class UiModelUserControl : IUiModelMember, IDisposable
    {
        private bool disposed = false;

        public UiModelUserControl()
        {
        }

        public Factory Factory { get; private set; }

        /// <summary>
        /// The control GetControl made; null before.
        /// </summary>
        public IUiControl Control { get; private set; }

        public virtual void Initialize(Factory factory)
        {
            Factory = factory;
        }

        protected virtual IUiControl CreateControl()
        {
            return Factory.UserInterface.Containers.Panel;
        }

        protected virtual void ConfigureControl()
        {
        }

        public virtual IUiControl GetControl()
        {
            if (Control == null)
            {
                Control = CreateControl();
                Control.Model = this;
                Control.Disposed += OnControlDisposed;
                ConfigureControl();
            }
            return Control;
        }

        private void OnControlDisposed(object sender, EventArgs e)
        {
            UiControlDisposing(true);
        }

        public virtual void Refresh()
        {
            Control?.Refresh();
        }

        /// <summary>
        /// Binds the bound controls inside to the given row, where they were bound to another row
        /// of its type.
        /// </summary>
        public virtual void ResetBindings(object dataSource)
        {
            if (dataSource == null || !(Control is IUiContainer container))
                return;
            foreach (var control in container.GetIUiControls(true).OfType<IUiBindableControl>())
            {
                if (control.BindingObject != null && !ReferenceEquals(control.BindingObject, dataSource)
                    && control.BindingObject.GetType() == dataSource.GetType())
                    control.SetBinding(dataSource, control.BindingMember);
            }
        }

        /// <summary>
        /// Runs when the control is disposed, to let go of what the model made for it.
        /// </summary>
        public virtual void UiControlDisposing(bool isDisposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;
            if (disposing && Control != null)
            {
                Control.Disposed -= OnControlDisposed;
                if (!Control.IsDisposed)
                    Control.Dispose();
                UiControlDisposing(true);
            }
            disposed = true;
        }
    }
}
