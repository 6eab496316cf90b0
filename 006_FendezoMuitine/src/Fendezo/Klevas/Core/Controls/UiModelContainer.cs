using System.Collections.Generic;

namespace Fendezo.Klevas.Core.Controls
{
    /// <summary>
    /// Model of a panel: InitializeComponent prepares the controls in UiControls and GetControl
    /// puts them into a new panel.
    /// </summary>
    public class UiModelContainer : IUiModelMember
    {
        public UiModelContainer()
        {
        }

        public Factory Factory { get; protected set; }

        public UiDockStyle UiDockStyle { get; set; } = UiDockStyle.None;

        /// <summary>
        /// Controls GetControl puts into the container.
        /// </summary>
        protected List<IUiControl> UiControls { get; } = new List<IUiControl>();

        public virtual void Initialize(Factory factory)
        {
            Factory = factory;
            InitializeComponent();
        }

        protected virtual void InitializeComponent()
        {
        }

        public virtual IUiControl GetControl()
        {
            IUiContainer container = Factory.UserInterface.Containers.Panel;
            container.UiDockStyle = UiDockStyle;
            container.Model = this;
            foreach (var control in UiControls)
                container.AddControl(control);
            return container;
        }
    }
}
