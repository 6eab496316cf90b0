namespace Fendezo.Klevas.Core.Controls
{
    /// <summary>
    /// A captioned input: the bound control the form shows (Control), the bound control that edits
    /// the value (Edit, often the same) and the control placed on the form (View, the shown control
    /// itself or a container holding it). The caption label is made on first use.
    /// </summary>
    public class UiModelControl : IUiModelControl
    {
        private IUiControl captionControl;
        private IUiControl placedControl;
        private ValueChangedDelegate valueChanged;
        private bool isForwardingValueChanged;
        private string caption;

        public UiModelControl(Factory factory, string name, string caption, IUiControl controlValueEditor, IUiControl controlToDisplay)
        {
            Factory = factory;
            Name = name;
            this.caption = caption;
            Edit = controlValueEditor as IUiBindableControl;
            View = controlToDisplay ?? controlValueEditor;
            Control = View as IUiBindableControl ?? Edit;
            HasCaption = !string.IsNullOrEmpty(caption);

            // A control that already belongs to a model (a picker, a list) keeps it.
            foreach (var control in BindableControls)
            {
                if (string.IsNullOrEmpty(control.Name))
                    control.Name = name;
                if (control.Model == null)
                    control.Model = this;
            }
        }

        public Factory Factory { get; private set; }

        public string Name { get; private set; }

        public string Caption
        {
            get { return caption; }
            set
            {
                caption = value;
                if (captionControl != null)
                    captionControl.Text = value;
            }
        }

        public bool HasCaption { get; set; }

        /// <summary>
        /// The bound control the form shows.
        /// </summary>
        public IUiBindableControl Control { get; private set; }

        /// <summary>
        /// The bound control that edits the value (the same as Control unless two were given).
        /// </summary>
        public IUiBindableControl Edit { get; private set; }

        private System.Collections.Generic.IEnumerable<IUiBindableControl> BindableControls
        {
            get
            {
                if (Control != null)
                    yield return Control;
                if (Edit != null && !ReferenceEquals(Edit, Control))
                    yield return Edit;
            }
        }

        /// <summary>
        /// The control placed on the form.
        /// </summary>
        public IUiControl View { get; private set; }

        public IUiBindableControl BindableEditControl
        {
            get { return Edit; }
        }

        /// <summary>
        /// The caption label, made from the factory on first use.
        /// </summary>
        public IUiControl CaptionControl
        {
            get
            {
                if (captionControl == null)
                {
                    captionControl = Factory.UserInterface.TextBoxes.CaptionTextBox;
                    captionControl.Text = caption ?? "";
                    captionControl.Name = Name + "Caption";
                }
                return captionControl;
            }
        }

        public int Width
        {
            get { return View.Width; }
            set { View.Width = value; }
        }

        public int Height
        {
            get { return View.Height; }
            set { View.Height = value; }
        }

        public int MaxLength
        {
            get { return (Edit ?? Control)?.MaxLength ?? 0; }
            set
            {
                foreach (var control in BindableControls)
                    control.MaxLength = value;
            }
        }

        public bool ReadOnly
        {
            get { return (Edit ?? Control)?.ReadOnly ?? false; }
            set
            {
                foreach (var control in BindableControls)
                    control.ReadOnly = value;
            }
        }

        public bool Visible
        {
            get { return View.Visible; }
            set
            {
                View.Visible = value;
                if (captionControl != null)
                    captionControl.Visible = value;
            }
        }

        public bool Enabled
        {
            get { return View.Enabled; }
            set { View.Enabled = value; }
        }

        public object Value
        {
            get { return Control?.Value; }
            set
            {
                foreach (var control in BindableControls)
                    control.Value = value;
            }
        }

        /// <summary>
        /// The user can change the value.
        /// </summary>
        public bool IsEditMode
        {
            get { return (Edit ?? Control)?.IsEditMode ?? false; }
            set
            {
                foreach (var control in BindableControls)
                    control.IsEditMode = value;
            }
        }

        public int TabIndex
        {
            get { return View.TabIndex; }
            set { View.TabIndex = value; }
        }

        public UiDockStyle UiDockStyle
        {
            get { return View.UiDockStyle; }
            set { View.UiDockStyle = value; }
        }

        public System.Drawing.Font Font
        {
            get { return View.Font; }
            set { View.Font = value; }
        }

        /// <summary>
        /// Raised (with the shown control) when the shown control's value changes.
        /// </summary>
        public event ValueChangedDelegate ValueChanged
        {
            add
            {
                if (!isForwardingValueChanged && Control != null)
                {
                    Control.ValueChangedEvent += OnControlValueChanged;
                    isForwardingValueChanged = true;
                }
                valueChanged += value;
            }
            remove { valueChanged -= value; }
        }

        private void OnControlValueChanged(object args)
        {
            valueChanged?.Invoke(args);
        }

        /// <summary>
        /// Raises ValueChanged as a change of the shown control would, so handlers can bring the
        /// screen in line with the loaded value.
        /// </summary>
        public void OnValueChange()
        {
            valueChanged?.Invoke(Control);
        }

        public System.Drawing.Size Size
        {
            get { return View.Size; }
            set { View.Size = value; }
        }

        /// <summary>
        /// The caption sits in the first column before the control; false puts it above the
        /// control instead.
        /// </summary>
        public bool IsCaptionInFirstColumn { get; set; } = true;

        /// <summary>
        /// The shown control stretches with the width of what holds it.
        /// </summary>
        public bool Resizable { get; set; }

        /// <summary>
        /// The caption and the shown control as one control to place: a panel with the caption
        /// before the control (or above it) — the control alone when there is no caption.
        /// </summary>
        public IUiControl GetControl()
        {
            if (placedControl != null)
                return placedControl;
            if (!HasCaption)
                placedControl = View;
            else
            {
                const int spacing = 5;
                IUiContainer panel = Factory.UserInterface.Containers.Panel;
                IUiControl caption = CaptionControl;
                caption.Location = new System.Drawing.Point(0, 0);
                if (IsCaptionInFirstColumn)
                {
                    View.Location = new System.Drawing.Point(caption.Width + spacing, 0);
                    panel.Size = new System.Drawing.Size(View.Right, System.Math.Max(caption.Height, View.Height));
                }
                else
                {
                    View.Location = new System.Drawing.Point(0, caption.Height + 2);
                    panel.Size = new System.Drawing.Size(System.Math.Max(caption.Width, View.Width), View.Bottom);
                }
                panel.AddControl(caption);
                panel.AddControl(View);
                placedControl = panel;
            }
            if (Resizable)
                View.UiAnchorStyle = UiAnchorStyle.Top | UiAnchorStyle.Left | UiAnchorStyle.Right;
            return placedControl;
        }

        public void SetBinding(object bindingObject, string bindingMember)
        {
            foreach (var control in BindableControls)
                control.SetBinding(bindingObject, bindingMember);
        }

        public void UpdateBinding()
        {
            foreach (var control in BindableControls)
                control.UpdateBinding();
        }

        public void WriteBinding()
        {
            // Only a control the user can edit holds a value to write, and only one placed on
            // screen: a second control that was never shown would write back a stale value.
            foreach (var control in BindableControls)
            {
                if (control.ReadOnly || !control.IsEditMode)
                    continue;
                if (ReferenceEquals(control, Control) || control.GetParentControl() != null)
                    control.WriteBinding();
            }
        }
    }
}
