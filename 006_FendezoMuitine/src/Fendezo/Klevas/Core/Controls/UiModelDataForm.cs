using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Orm;
using System;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;

namespace Fendezo.Klevas.Core.Controls
{
    /// <summary>
    /// A window over one controller: the data descriptor's controls fill it and a commands panel
    /// with the save and cancel buttons sits at its bottom. Save runs AcceptAction, which saves the
    /// controller and closes the window as accepted when that succeeded.
    /// </summary>
    public class UiModelDataForm : UiModelForm
    {
        private const int CommandsMargin = 5;
        private Size dataSize = Size.Empty;
        private IUiContainer commandsPanel;

        public UiModelDataForm()
        {
        }

        /// <summary>
        /// Where the command buttons sit in the commands panel.
        /// </summary>
        public ContentAlignment CommandsAlignment { get; set; } = ContentAlignment.MiddleRight;

        public IUiBindableControl SaveButton { get; protected set; }

        /// <summary>
        /// The container GetDataContainer built.
        /// </summary>
        protected IUiContainer DataContainer { get; private set; }

        /// <summary>
        /// The descriptor GetDataDescriptor gave when the window was built.
        /// </summary>
        protected IUiModelDescriptor DataDescriptor { get; private set; }

        /// <summary>
        /// Enter in the window presses the accept button.
        /// </summary>
        public bool UseAcceptButtonOnEnter { get; set; }

        /// <summary>
        /// Makes the controller for the row with GetController and initializes the window with it.
        /// </summary>
        /// <summary>
        /// The row the window edits (the controller's row).
        /// </summary>
        public new OrmEntityRowCore DataSource => Controller?.OrmDataRow as OrmEntityRowCore;

        /// <summary>
        /// The save button is there once the controller is set (callers set its mode before the window is built).
        /// </summary>
        public override void Initialize(IUiModelController controller, bool isFromBase = false)
        {
            base.Initialize(controller, isFromBase);
            SaveButton = SaveButton ?? Factory.UserInterface.Buttons.Button;
        }

        public virtual void Initialize(Factory factory, OrmEntityRowCore dataSource)
        {
            Factory = factory;
            Initialize(GetController(factory, dataSource));
        }

        /// <summary>
        /// The caption with what GetAdditionalCaption tells about the row, when it tells anything.
        /// </summary>
        protected override string GetCaption()
        {
            string additional = GetAdditionalCaption(Controller?.OrmDataRow as OrmEntityRowCore);
            return string.IsNullOrEmpty(additional) ? base.GetCaption() : $"{base.GetCaption()} - {additional}";
        }

        protected virtual string GetAdditionalCaption(OrmEntityRowCore dataSource)
        {
            return "";
        }

        protected virtual IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
        {
            return null;
        }

        protected virtual IUiModelDescriptor GetDataDescriptor()
        {
            return null;
        }

        /// <summary>
        /// The container of the data descriptor's controls; it fills the window.
        /// </summary>
        protected virtual IUiContainer GetDataContainer()
        {
            IUiContainer container = Factory.UserInterface.Containers.Panel;
            container.UiDockStyle = UiDockStyle.Fill;
            container.AutoScroll = true;
            if (DataDescriptor != null)
            {
                IUiControl control = DataDescriptor.GetControl();
                container.Size = control.Size;
                container.AddControl(control);
            }
            return container;
        }

        /// <summary>
        /// What the window shows above the commands; the data container unless overridden.
        /// </summary>
        protected virtual IUiControl GetDataPanel()
        {
            return DataContainer;
        }

        /// <summary>
        /// Lays the data container out in the window once the data panel is made.
        /// </summary>
        protected virtual void AdjustDataContainerLayout()
        {
            if (DataContainer != null)
                DataContainer.UiDockStyle = UiDockStyle.Fill;
        }

        /// <summary>
        /// The command buttons: save, then cancel.
        /// </summary>
        protected virtual IUiContainer GetCommandsContainer()
        {
            IUiInputContainer container = Factory.UserInterface.Containers.InputContainer;
            container.UiDockStyle = UiDockStyle.None;
            container.Initialize(2, 1);

            SaveButton = SaveButton ?? Factory.UserInterface.Buttons.Button;
            SaveButton.Text = Lang.GetString("Issaugoti");
            SaveButton.Click += OnAcceptClick;
            AcceptButton = SaveButton;

            IUiBindableControl cancelButton = Factory.UserInterface.Buttons.Button;
            cancelButton.Text = LangSys.GetString("Cancel");
            cancelButton.Click += OnCancelClick;
            CancelButton = cancelButton;

            container.Set(SaveButton, 0, 0);
            container.Set(CancelButton, 1, 0);
            return SetAdditionalButtonsAndReturnNewContainer(container);
        }

        /// <summary>
        /// A control shown above the command buttons; null for none.
        /// </summary>
        protected IUiControl AdditionalBottomControl { get; set; }

        /// <summary>
        /// The number of command buttons (save and cancel).
        /// </summary>
        protected int ButtonsCountInBottomControl => 2;

        /// <summary>
        /// With an AdditionalBottomControl, a new container holding it above the given buttons
        /// container; without one, the given container.
        /// </summary>
        protected IUiInputContainer SetAdditionalButtonsAndReturnNewContainer(IUiInputContainer buttons)
        {
            if (AdditionalBottomControl == null)
                return buttons;
            IUiInputContainer container = Factory.UserInterface.Containers.InputContainer;
            container.UiDockStyle = UiDockStyle.None;
            container.Initialize(1, 2);
            container.Set(AdditionalBottomControl, 0, 0);
            container.Set(buttons, 0, 1);
            return container;
        }

        /// <summary>
        /// The bottom panel holding the commands container at CommandsAlignment.
        /// </summary>
        protected virtual IUiContainer GetCommandsPanel()
        {
            IUiContainer commands = GetCommandsContainer();
            IUiContainer panel = Factory.UserInterface.Containers.CommandsPanel;
            panel.UiDockStyle = UiDockStyle.Bottom;
            if (commands == null)
            {
                panel.Height = 0;
                return panel;
            }

            panel.Height = GetCommandsPanelHeight(commands);
            panel.AddControl(commands);
            PlaceCommands(panel, commands);
            panel.SizeChanged += (sender, e) => PlaceCommands(panel, commands);
            // The commands container gets its real size once laid out; the panel follows it.
            commands.SizeChanged += (sender, e) =>
            {
                panel.Height = GetCommandsPanelHeight(commands);
                PlaceCommands(panel, commands);
            };
            return panel;
        }

        /// <summary>
        /// An empty (zero high) commands container hides the panel.
        /// </summary>
        private static int GetCommandsPanelHeight(IUiControl commands)
        {
            return commands.Height == 0 ? 0 : commands.Height + 2 * CommandsMargin;
        }

        private void PlaceCommands(IUiContainer panel, IUiControl commands)
        {
            int x;
            switch (CommandsAlignment)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    x = CommandsMargin;
                    break;
                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    x = (panel.Width - commands.Width) / 2;
                    break;
                default:
                    x = panel.Width - commands.Width - CommandsMargin;
                    break;
            }
            int y;
            switch (CommandsAlignment)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.TopCenter:
                case ContentAlignment.TopRight:
                    y = CommandsMargin;
                    break;
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    y = panel.Height - commands.Height - CommandsMargin;
                    break;
                default:
                    y = (panel.Height - commands.Height) / 2;
                    break;
            }
            commands.Location = new Point(Math.Max(CommandsMargin, x), Math.Max(0, y));
        }

        public override IUiControl GetControl()
        {
            IUiForm form = (IUiForm)base.GetControl();

            DataDescriptor = GetDataDescriptor();
            if (DataDescriptor != null && DataDescriptor.Factory == null)
                DataDescriptor.Initialize(Factory);
            DataContainer = GetDataContainer();
            IUiControl dataPanel = GetDataPanel();
            AdjustDataContainerLayout();
            IUiContainer commandsPanel = GetCommandsPanel();

            // The size the content asks for is read before docking resizes the panel; SetStyle
            // fits the window to it. Docking takes the controls in reverse order: the filling data
            // is added first, then the commands below it.
            dataSize = dataPanel?.Size ?? Size.Empty;
            this.commandsPanel = commandsPanel;
            if (dataPanel != null)
                form.AddControl(dataPanel);
            if (commandsPanel != null)
                form.AddControl(commandsPanel);

            // Enter presses the accept button only when the form asks for it; otherwise Enter
            // stays with the fields.
            if (AcceptButton != null && UseAcceptButtonOnEnter)
                form.UiAcceptButton = AcceptButton as IUiButtonControl;
            if (CancelButton != null)
                form.UiCancelButton = CancelButton as IUiButtonControl;

            foreach (var control in form.GetIUiControls(true).OfType<IUiBindableControl>())
                control.ValueChanged += (sender, e) => IsChanged = true;
            form.UiClosing += OnFormClosing;

            return form;
        }

        /// <summary>
        /// Without an InitialSize the window is fitted to the data panel and the commands below it,
        /// unless the window keeps the size it was given (AutoAdjustDimensions off).
        /// </summary>
        public override void SetStyle(IUiForm form)
        {
            base.SetStyle(form);
            if (InitialSize.IsEmpty && form.AutoAdjustDimensions && !dataSize.IsEmpty)
            {
                int commandsHeight = commandsPanel?.Height ?? 0;
                int commandsWidth = commandsPanel == null ? 0 : commandsPanel.UiControls.Select(control => control.Width + 2 * CommandsMargin).DefaultIfEmpty(0).Max();
                form.ClientSize = new Size(Math.Max(dataSize.Width, commandsWidth), dataSize.Height + commandsHeight);
            }
        }

        /// <summary>
        /// A changed window closed by the user (not by the program, and not with CancelCloseAction)
        /// asks the same as Cancel does.
        /// </summary>
        private void OnFormClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!IsChanged || UiForm == null || !UiForm.IsClosedByUser || UiForm.CancelCloseAction)
                return;
            switch (AcceptChangesWarnBox())
            {
                case 1:
                    e.Cancel = true;
                    UiSystem.StartNew(() => OnAcceptClick(this, new AcceptEventArgs()));
                    break;
                case 2:
                    IsChanged = false;
                    break;
                default:
                    e.Cancel = true;
                    break;
            }
        }

        /// <summary>
        /// Asked when a changed window is cancelled: 1 saves, 2 drops the changes, anything else
        /// keeps the window open.
        /// </summary>
        protected virtual int AcceptChangesWarnBox()
        {
            return UiWarnBox.Show(Lang.GetString("Issaugoti") + "?", LangSys.GetString("Yesnocancel"), LangSys.GetString("MSG_DEMESIO"), UiMessageBoxIcon.Question, false);
        }

        public override async void OnCancelClick(object sender, EventArgs e)
        {
            if (IsChanged)
            {
                switch (AcceptChangesWarnBox())
                {
                    case 1:
                        await Accept(new AcceptEventArgs());
                        return;
                    case 2:
                        IsChanged = false;
                        break;
                    default:
                        return;
                }
            }
            base.OnCancelClick(sender, e);
        }
    }
}
