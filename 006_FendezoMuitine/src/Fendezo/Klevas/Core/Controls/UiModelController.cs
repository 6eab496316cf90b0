using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Orm;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Fendezo.Klevas.Core.Controls
{
    /// <summary>
    /// Controller of one data row. Derived controllers create their controls in
    /// InitializeControls (usually lazily) through GetControl; Save writes the controls into the row
    /// and, in database row edit mode, stores the row.
    /// </summary>
    public class UiModelController<T> : IUiModelController where T : IOrmDataRow, new()
    {
        protected T dataSource;

        private readonly List<UiModelControl> modelControls = new List<UiModelControl>();
        private readonly List<Exception> exceptions = new List<Exception>();

        public UiModelController(Factory factory, IOrmDataRow dataEngine)
        {
            Initialize(factory, dataEngine);
        }

        public UiModelController()
        {
        }

        public event Action SaveEvent;

        public Factory Factory { get; protected set; }

        public T DataSource
        {
            get { return dataSource; }
        }

        /// <summary>
        /// The row the controller was given.
        /// </summary>
        public T OriginalDataSource { get; private set; }

        public IOrmDataRow OrmDataRow
        {
            get { return dataSource; }
        }

        public virtual bool IsEditMode { get; set; }

        /// <summary>
        /// Save stores the row in the database, not only in the object.
        /// </summary>
        public bool IsDatabaseRowEditMode { get; set; } = true;

        public bool IsSaveActionSuccess { get; protected set; }

        /// <summary>
        /// The row must not be changed through this controller; derived controllers decide when.
        /// </summary>
        public virtual bool IsReadOnly
        {
            get { return false; }
        }

        public IUiForm UiForm { get; set; }

        /// <summary>
        /// Sets the factory and the row (a new row when none is given) and creates the controls.
        /// </summary>
        public virtual void Initialize(Factory factory, IOrmDataRow dataSource)
        {
            Factory = factory;
            this.dataSource = dataSource == null ? new T() : (T)dataSource;
            OriginalDataSource = this.dataSource;
            modelControls.Clear();
            InitializeControls();
        }

        protected virtual void InitializeControls()
        {
        }

        /// <summary>
        /// A captioned control: controlValueEditor edits the value, controlToDisplay is what the form
        /// shows (often the same control).
        /// </summary>
        public UiModelControl GetControl(string name, string caption = null, IUiControl controlValueEditor = null, IUiControl controlToDisplay = null)
        {
            var result = new UiModelControl(Factory, name, caption, controlValueEditor, controlToDisplay ?? controlValueEditor);
            modelControls.Add(result);
            return result;
        }

        /// <summary>
        /// The control that shows the given member of the row, for lists that edit rows in place.
        /// </summary>
        public IUiModelControl GetModelControlByDataSource(string dataSource)
        {
            return GetControlByDataSource(dataSource);
        }

        protected virtual IUiModelControl GetControlByDataSource(string dataSource)
        {
            return null;
        }

        public virtual PropertyInfo GetPropertyByDataSource(string dataSource)
        {
            if (this.dataSource == null || string.IsNullOrEmpty(dataSource))
                return null;
            return this.dataSource.GetType().GetProperty(dataSource, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
        }

        /// <summary>
        /// The control bound to the given member of the given object, if this controller made one.
        /// </summary>
        protected IUiControl GetControlByBinding(object bindingObject, string bindingMember)
        {
            foreach (var modelControl in modelControls)
            {
                foreach (var control in new[] { modelControl.Control, modelControl.Edit })
                {
                    if (control == null || !ReferenceEquals(control.BindingObject, bindingObject))
                        continue;
                    if (string.IsNullOrEmpty(bindingMember) || string.Equals(control.BindingMember, bindingMember, StringComparison.OrdinalIgnoreCase))
                        return control;
                }
            }
            return null;
        }

        /// <summary>
        /// Binds the controls made so far to the current row, where they were bound to another
        /// row of its type.
        /// </summary>
        protected virtual void ResetBindings()
        {
            if (dataSource == null)
                return;
            foreach (var modelControl in modelControls.ToList())
            {
                foreach (var control in new[] { modelControl.Control, modelControl.Edit }.Distinct())
                {
                    if (control?.BindingObject != null && !ReferenceEquals(control.BindingObject, dataSource)
                        && control.BindingObject.GetType() == dataSource.GetType())
                        control.SetBinding(dataSource, control.BindingMember);
                }
            }
        }

        /// <summary>
        /// Shows the row's current values in all controls.
        /// </summary>
        public virtual void UpdateScreenElements()
        {
            foreach (var modelControl in modelControls.ToList())
                modelControl.UpdateBinding();
        }

        /// <summary>
        /// Writes the shown values into the row; a value the row refuses is marked on its control
        /// and kept for ShowExceptions.
        /// </summary>
        protected void WriteBindings()
        {
            foreach (var modelControl in modelControls.ToList())
            {
                try
                {
                    modelControl.WriteBinding();
                    modelControl.Control?.ClearError();
                }
                catch (Exception ex)
                {
                    modelControl.Control?.SetError(ex, exceptions.Count == 0);
                    exceptions.Add(ex);
                }
            }
        }

        protected void ClearExceptions()
        {
            exceptions.Clear();
        }

        protected void ShowExceptions()
        {
            if (exceptions.Count == 0)
                return;
            var shown = exceptions.ToList();
            exceptions.Clear();
            UiExceptionBox.Show(shown.Count == 1 ? shown[0] : new AggregateException(shown));
        }

        /// <summary>
        /// Tells the environment that this row changed, so lists and forms showing it refresh.
        /// </summary>
        public void RegisterDataChange()
        {
            dataSource.EnvironmentCore.RegisterDataChange(dataSource.GetType(), dataSource.Identity);
        }

        protected virtual void AfterSave()
        {
        }

        protected void PerformSaveEvent()
        {
            SaveEvent?.Invoke();
        }

        public virtual async Task Save()
        {
            IsSaveActionSuccess = true;
            ClearExceptions();
            try
            {
                WriteBindings();
                if (exceptions.Count > 0)
                {
                    IsSaveActionSuccess = false;
                    return;
                }

                if (IsDatabaseRowEditMode)
                {
                    await Task.Run(() => dataSource.BindableComponent.Save());
                    if (dataSource.EnvironmentCore != null && dataSource.EnvironmentCore.IsConnected)
                        RegisterDataChange();
                }
                AfterSave();
                PerformSaveEvent();
            }
            catch (OrmIntegrityException integrityException)
            {
                IsSaveActionSuccess = false;
                UiExceptionBox.Show(integrityException);
                IUiControl control = GetControlByBinding(integrityException.Sender, integrityException.Member);
                if (control != null)
                    UiSystem.StartNew(() => control.Focus());
            }
            catch (OrmErrorHandlerException)
            {
                IsSaveActionSuccess = false;
                throw;
            }
            catch (Exception ex)
            {
                IsSaveActionSuccess = false;
                UiExceptionBox.Show(ex);
            }
            finally
            {
                ShowExceptions();
            }
        }
    }
}
