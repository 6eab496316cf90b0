using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.Document
{
    /// <summary>
    /// A check box saying that a box of the document is filled as a list, and a button opening
    /// that list in a dialog; the button works only while the box is checked. The list's
    /// descriptor is made for the document (T) the flag item belongs to.
    /// </summary>
    public class ListCheckBoxAndButtonUserControl<T> : UiModelUserControl where T : class
    {
        private readonly Func<DocumentItemBase<bool>> flagGetter;
        private readonly Func<IList> listGetter;
        private readonly string caption;
        private readonly Func<DocumentGroup, UiModelBaseListDescriptor> descriptorGetter;
        private readonly IUiModelController controller;
        private readonly bool isTooltipVisible;
        private readonly Action action;
        private readonly string buttonCaption;
        private IUiBindableControl checkBox;
        private IUiButtonControl button;

        public ListCheckBoxAndButtonUserControl(Func<DocumentItemBase<bool>> flagGetter, Func<IList> listGetter, string caption,
            Func<DocumentGroup, UiModelBaseListDescriptor> descriptorGetter, IUiModelController controller, bool isTooltipVisible = false,
            Action action = null, string buttonCaption = null)
        {
            this.flagGetter = flagGetter;
            this.listGetter = listGetter;
            this.caption = caption;
            this.descriptorGetter = descriptorGetter;
            this.controller = controller;
            this.isTooltipVisible = isTooltipVisible;
            this.action = action;
            this.buttonCaption = buttonCaption;
        }

        /// <summary>
        /// The check box was checked or cleared.
        /// </summary>
        public event EventHandler ListCheckBoxChecked;

        public IUiBindableControl CheckBox => checkBox;

        public IUiButtonControl Button => button;

        /// <summary>
        /// Makes the control and gives its user interface control (whose Model is the control).
        /// </summary>
        public static IUiControl GetPreparedControl(Factory factory, Func<DocumentItemBase<bool>> flagGetter, Func<IList> listGetter, string caption,
            Func<DocumentGroup, UiModelBaseListDescriptor> descriptorGetter, IUiModelController controller, bool isTooltipVisible = false,
            Action action = null, string buttonCaption = null)
        {
            return Prepare(factory, new ListCheckBoxAndButtonUserControl<T>(flagGetter, listGetter, caption, descriptorGetter, controller, isTooltipVisible, action, buttonCaption));
        }

        /// <summary>
        /// Initializes the control with the factory and gives its user interface control.
        /// </summary>
        protected static IUiControl Prepare(Factory factory, ListCheckBoxAndButtonUserControl<T> userControl)
        {
            userControl.Initialize(factory);
            return userControl.GetControl();
        }

        protected override void ConfigureControl()
        {
            var panel = (IUiContainer)Control;
            panel.AutoSize = true;

            checkBox = Factory.UserInterface.CheckBoxes.CheckBox;
            checkBox.SetBinding(flagGetter(), nameof(DocumentItemBase<bool>.Value));
            checkBox.ValueChangedEvent += args =>
            {
                UpdateButton();
                ListCheckBoxChecked?.Invoke(this, EventArgs.Empty);
            };
            panel.AddControl(checkBox);

            button = Factory.UserInterface.Buttons.Button;
            button.Text = string.IsNullOrEmpty(buttonCaption) ? "..." : buttonCaption;
            button.Location = new Point(checkBox.Location.X + checkBox.Width + 2, 0);
            button.Click += (sender, e) => ShowList();
            panel.AddControl(button);

            UpdateButton();
        }

        private void UpdateButton()
        {
            var flag = flagGetter();
            button.Enabled = flag != null && flag.Value;
            if (isTooltipVisible)
            {
                var list = listGetter?.Invoke();
                button.ToolTipText = list == null ? "" : string.Join(Environment.NewLine, list.Cast<object>().Select(item => Convert.ToString(item)));
            }
        }

        /// <summary>
        /// The document the flag belongs to: the first T among the item's parents, else the part
        /// that holds the flag (a good's lists name their rows by T: their part of the good).
        /// </summary>
        private DocumentGroup GetDocument()
        {
            IDocument node = flagGetter();
            while (node != null)
            {
                if (node is T)
                    return node as DocumentGroup;
                node = node.Parent;
            }
            return flagGetter()?.Parent as DocumentGroup;
        }

        private void ShowList()
        {
            var descriptor = descriptorGetter(GetDocument());
            if (descriptor == null) return;

            UiSystem.ShowDialog(() =>
            {
                var form = new ListDialogUiModelForm(caption, descriptor);
                form.Initialize(Factory);
                return form.GetControl();
            });

            action?.Invoke();
            UpdateButton();
        }

        /// <summary>
        /// A dialog showing one list.
        /// </summary>
        private class ListDialogUiModelForm : UiModelForm
        {
            private readonly UiModelBaseListDescriptor descriptor;

            public ListDialogUiModelForm(string caption, UiModelBaseListDescriptor descriptor)
            {
                this.descriptor = descriptor;
                Text = caption ?? "";
                UiFormStyle = UiFormStyle.Dialog;
                CloseOnEscape = true;
            }

            public override IUiControl GetControl()
            {
                var form = base.GetControl() as IUiForm;
                descriptor.Initialize(Factory);
                var list = descriptor.GetControl();
                list.UiDockStyle = UiDockStyle.DockFill;
                form.AddControl(list);
                return form;
            }
        }
    }

    /// <summary>
    /// The list check box and button for a list kept with a good (temporary lists of the good).
    /// </summary>
    public class TemporaryListCheckBoxAndButtonUserControl<T> : ListCheckBoxAndButtonUserControl<T> where T : class
    {
        public TemporaryListCheckBoxAndButtonUserControl(Func<DocumentItemBase<bool>> flagGetter, Func<IList> listGetter, string caption,
            Func<DocumentGroup, UiModelBaseListDescriptor> descriptorGetter, IUiModelController controller, bool isTooltipVisible = false,
            Action action = null, string buttonCaption = null)
            : base(flagGetter, listGetter, caption, descriptorGetter, controller, isTooltipVisible, action, buttonCaption)
        {
        }

        public static new IUiControl GetPreparedControl(Factory factory, Func<DocumentItemBase<bool>> flagGetter, Func<IList> listGetter, string caption,
            Func<DocumentGroup, UiModelBaseListDescriptor> descriptorGetter, IUiModelController controller, bool isTooltipVisible = false,
            Action action = null, string buttonCaption = null)
        {
            return Prepare(factory, new TemporaryListCheckBoxAndButtonUserControl<T>(flagGetter, listGetter, caption, descriptorGetter, controller, isTooltipVisible, action, buttonCaption));
        }
    }

    /// <summary>
    /// The list check box and button for a list of the good's items (containers, ...).
    /// </summary>
    public class GoodListCheckBoxAndButtonUserControl<T> : ListCheckBoxAndButtonUserControl<T> where T : class
    {
        public GoodListCheckBoxAndButtonUserControl(Func<DocumentItemBase<bool>> flagGetter, Func<IList> listGetter, string caption,
            Func<DocumentGroup, UiModelBaseListDescriptor> descriptorGetter, IUiModelController controller, bool isTooltipVisible = false,
            Action action = null, string buttonCaption = null)
            : base(flagGetter, listGetter, caption, descriptorGetter, controller, isTooltipVisible, action, buttonCaption)
        {
        }

        public static new IUiControl GetPreparedControl(Factory factory, Func<DocumentItemBase<bool>> flagGetter, Func<IList> listGetter, string caption,
            Func<DocumentGroup, UiModelBaseListDescriptor> descriptorGetter, IUiModelController controller, bool isTooltipVisible = false,
            Action action = null, string buttonCaption = null)
        {
            return Prepare(factory, new GoodListCheckBoxAndButtonUserControl<T>(flagGetter, listGetter, caption, descriptorGetter, controller, isTooltipVisible, action, buttonCaption));
        }
    }
}
