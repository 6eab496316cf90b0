/*
 * Shows a list of T rows in a fixed-size form whose caption comes from the table metadata for T,
 * and a subclass supplies the list descriptor. GetControl must run before the form loads: it
 * builds the descriptor that OnAfterFormLoad then focuses and checks selection in, and that
 * OnFormClosed notifies.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Orm;
using System;

namespace Fendezo.Muitine.Core.Controls
{
    public abstract class DataListUiModelForm<T> : UiModelForm where T : OrmEntityRow
    {
        private Table tableInfo;
        private UiModelBaseListDescriptor descriptor;
        protected abstract UiModelBaseListDescriptor GetListDescriptor();
        public DataListUiModelForm() : base()
        {
            UiFormStyle = UiFormStyle.MinimalNotSizable;

            var tableType = typeof(T);
            // Table metadata is looked up from the row type T in the application environment; if
            // it is null, the caption falls back to an empty key.
            tableInfo = new DefaultTableFactory().GetTable(MuitineApplication.Environment, tableType);
            // SetFormCaption is virtual and called from the constructor, so an override runs
            // before the derived class's constructor body has set its own fields.
            SetFormCaption();
        }

        protected virtual void SetFormCaption()
        {
            Text = Lang.GetString(tableInfo?.Caption ?? "");
        }

        protected UiModelBaseListDescriptor ListDescriptor { get => descriptor; }

        /// <summary>
        /// The form is opened to choose a record from the list.
        /// </summary>
        public bool IsChooseMode { get; set; }

        public override IUiControl GetControl()
        {
            var form = base.GetControl() as IUiForm;
            form.ForbidFocusFirstControl = true;

            descriptor = GetListDescriptor();
            descriptor.Initialize(Factory);
            var ctrl = descriptor.GetControl();
            ctrl.UiDockStyle = UiDockStyle.DockFill;
            form.AddControl(ctrl);

            return form;
        }

        public override void OnAfterFormLoad()
        {
            base.OnAfterFormLoad();
            // Focus, the SetActiveRow hook and the selection check are handed to UiSystem.StartNew
            // instead of running inline; descriptor here is the one GetControl created.
            UiSystem.StartNew(() =>
            {
                descriptor.Control.Focus();
                SetActiveRow();
                descriptor.Control.CheckSelectedRows();
            });
        }

        protected virtual void SetActiveRow() { }

        /// <summary>
        /// The list is told its form closed (a BD list drops the rows left blank).
        /// </summary>
        public override void OnFormClosed(object sender, EventArgs args)
        {
            base.OnFormClosed(sender, args);
            // Null-conditional, so closing a form whose GetControl never ran skips the list
            // notification.
            descriptor?.OnCloseAction();
        }
    }
}
