/*
 * Opens a form for editing one list row, reusing a controller that already exists. The form's
 * descriptor stacks the controller's control for each column with a DataSource into one panel, and
 * SetStyle places the form at the row's rectangle. RowDescriptor.GetControl needs the Factory that
 * its Initialize stores, which is why GetDataDescriptor calls Initialize before returning the
 * descriptor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Basic.Classification
{
    /// <summary>
    /// Edits one row of a list: for each column the controller's control of the column's member,
    /// one under the other, in a form placed by the row.
    /// </summary>
    public class GridRowEditUiModelForm : UiModelSimpleEditForm
    {
        private readonly Rectangle rectangle;
        private readonly IList<IUiListColumn> columns;

        public GridRowEditUiModelForm(IUiModelController controller, Rectangle rectangle, IList<IUiListColumn> columns)
        {
            Controller = controller;
            this.rectangle = rectangle;
            // A null list of columns becomes an empty list, so the descriptor then builds an empty
            // panel of size 0 by 0 instead of failing.
            this.columns = columns ?? new List<IUiListColumn>();
        }

        public override void Initialize(Factory factory)
        {
            base.Initialize(factory);
            Initialize(Controller, true);
        }

        protected override IUiModelDescriptor GetDataDescriptor()
        {
            var descriptor = new RowDescriptor(Controller, columns);
            descriptor.Initialize(Factory);
            return descriptor;
        }

        public override void SetStyle(IUiForm form)
        {
            base.SetStyle(form);
            // An empty rectangle (all fields zero) leaves the form where the base style placed it.
            if (!rectangle.IsEmpty)
                form.AdjustLocationByControlRectangle(rectangle);
        }

        private class RowDescriptor : IUiModelDescriptor
        {
            /// <summary>
            /// Vertical gap between stacked controls. It is never added below the last control.
            /// </summary>
            private const int Spacing = 4;
            private readonly IList<IUiListColumn> columns;

            public RowDescriptor(IUiModelController controller, IList<IUiListColumn> columns)
            {
                Controller = controller;
                this.columns = columns;
            }

            public IUiModelController Controller { get; }

            public Factory Factory { get; private set; }

            public UiDockStyle UiDockStyle { get; set; }

            public void Initialize(Factory factory)
            {
                Factory = factory;
            }

            public IUiControl GetControl()
            {
                var panel = Factory.UserInterface.Containers.Panel;
                // Layout stays suspended while controls are added and until the panel's size is
                // set.
                panel.SuspendLayout();
                int top = 0;
                int width = 0;
                foreach (var column in columns)
                {
                    // A column is skipped, and takes no space, if it has no DataSource, if the
                    // controller has no model control for it, or if that model control gives no
                    // control.
                    if (string.IsNullOrEmpty(column.DataSource))
                        continue;
                    // When Controller is null, every column is skipped.
                    var modelControl = Controller?.GetModelControlByDataSource(column.DataSource);
                    if (modelControl == null)
                        continue;
                    // For a UiModelControl, the control comes from GetControl. If that gives null,
                    // or the model control is of another type, its View is used, and failing that
                    // its Control.
                    IUiControl control = (modelControl as UiModelControl)?.GetControl() ?? modelControl.View ?? modelControl.Control;
                    if (control == null)
                        continue;
                    control.Location = new Point(0, top);
                    panel.AddControl(control);
                    // Example: two controls 20 and 24 high sit at tops 0 and 24, top ends at 52,
                    // and the panel is 48 high and as wide as the widest control.
                    top += control.Height + Spacing;
                    width = Math.Max(width, control.Width);
                }
                panel.Size = new Size(width, Math.Max(top - Spacing, 0));
                panel.ResumeLayout();
                // The docking style is set only when one other than None was assigned; otherwise
                // the panel keeps its own.
                if (UiDockStyle != UiDockStyle.None)
                    panel.UiDockStyle = UiDockStyle;
                return panel;
            }
        }
    }
}
