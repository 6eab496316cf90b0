/*
 * Collects controls at fixed positions and lays them out in one container sized to the furthest
 * right and bottom edge among them. Add accepts either a ready control or a descriptor; a
 * descriptor is initialized with this descriptor's Factory and asked for its control, so
 * Initialize must set Factory before descriptors are added. When the created container draws a
 * focus border, GetControl puts the children in an inner panel instead.
 */
namespace Fendezo.Muitine.Core.Document
{
    using Fendezo.Klevas.Core.Controls;
    using System.Drawing;

    public class MuitineDocumentUiModelDescriptor<T> : UiModelDescriptor<T>
        where T : IUiModelController, new()
    {
        /// <summary>
        /// Makes Initialize run InitializeComponents only once per descriptor, however many times
        /// it is called.
        /// </summary>
        private bool isInitialized = false;

        public MuitineDocumentUiModelDescriptor(T controller) : base(controller)
        { }

        public MuitineDocumentUiModelDescriptor()
        { }

        /// <summary>
        /// A member that yields no control is skipped silently. The method returns this so calls
        /// can be chained.
        /// </summary>
        public MuitineDocumentUiModelDescriptor<T> Add(IUiModelMember control, Point location)
        {
            IUiControl uiControl = GetDocumentControl(control);
            if (uiControl != null)
            {
                LastAddedControl = uiControl;
                uiControl.Location = location;
                base.ControlsList.Add(uiControl);
            }
            return this;
        }

        /// <summary>
        /// Holds the control most recently placed by either Add overload. An add that yields no
        /// control leaves it unchanged.
        /// </summary>
        protected IUiControl LastAddedControl
        {
            get;
            set;
        }


        public MuitineDocumentUiModelDescriptor<T> Add(IUiModelMember control, Rectangle rectangle)
        {
            if (control != null)
            {
                IUiControl uiControl = GetDocumentControl(control);
                if (uiControl != null)
                {
                    LastAddedControl = uiControl;
                    // A control placed in a rectangle takes that place: a list docked to fill its own
                    // container (box 47's taxes) would fill the whole part over its neighbours.
                    uiControl.UiDockStyle = Fendezo.Klevas.Core.Controls.UiDockStyle.None;
                    uiControl.Location = rectangle.Location;
                    uiControl.Size = rectangle.Size;
                    base.ControlsList.Add(uiControl);
                    // A bound document item takes its width in pixels from the rectangle.
                    if (uiControl is IUiBindableControl bc && bc.BindingObject is Framework.Core.Documents.IDocumentItem item)
                        item.PixelLength = rectangle.Width;
                }
            }
            return this;
        }

        private IUiControl GetDocumentControl(IUiModelMember control)
        {
            var uiControl = control as IUiControl;
            if (uiControl == null)
            {
                // A member that is neither a control nor a descriptor yields null.
                if (control is IUiModelDescriptor controlDescriptor)
                {
                    controlDescriptor.Initialize(Factory);
                    uiControl = controlDescriptor.GetControl();
                }
            }

            return uiControl;
        }


        public override void Initialize(Factory factory)
        {
            if (isInitialized) return;
            Factory = factory;
            InitializeComponents();
            isInitialized = true;
        }

        protected virtual IUiContainer CreateContainerControl()
        {
            return Factory.UserInterface.Containers.Panel;
        }

        public override IUiControl GetControl()
        {
            var baseControl = CreateContainerControl();
            var containerControl = baseControl;

            baseControl.AutoSize = false;
            baseControl.Model = this;
            // With a focus-border container, the children go into an inner top-left-anchored panel
            // that is offset from the corner by the border width on both axes.
            if (baseControl is IUiFocusBorderContainer focusBorderContainerControl)
            {
                containerControl = Factory.UserInterface.Containers.Panel;
                containerControl.UiAnchorStyle = UiAnchorStyle.Top | UiAnchorStyle.Left;
                containerControl.Location = new Point(focusBorderContainerControl.UiBorderWidth, focusBorderContainerControl.UiBorderWidth);

                focusBorderContainerControl.AutoSize = false;
                focusBorderContainerControl.UiAnchorStyle = UiAnchorStyle.Top | UiAnchorStyle.Left;
                focusBorderContainerControl.AddControl(containerControl);
            }
            int width = 0;
            int height = 0;
            // Each child is anchored top-left, and the size tracks the largest Right and Bottom.
            // For example, children ending at (120, 40) and (80, 90) give 120 by 90; with no
            // children the size is 0 by 0.
            foreach (IUiControl control in base.ControlsList)
            {
                control.UiAnchorStyle = UiAnchorStyle.Top | UiAnchorStyle.Left;
                containerControl.AddControl(control);
                if (width < control.Right)
                    width = control.Right;

                if (height < control.Bottom)
                    height = control.Bottom;
            }
            containerControl.Size = new Size(width, height);
            if (baseControl is IUiFocusBorderContainer)
            {
                // The outer container adds twice the border width plus 2 pixels to each dimension.
                // With a border of 3 and an inner size of 120 by 90, it becomes 128 by 98.
                baseControl.Size = new Size(containerControl.Size.Width + ((IUiFocusBorderContainer)baseControl).UiBorderWidth * 2 + 2, containerControl.Size.Height + ((IUiFocusBorderContainer)baseControl).UiBorderWidth * 2 + 2);
            }
            return baseControl;
        }
    }
}
