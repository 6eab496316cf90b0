/*
 * Shows an HTML "what's new" text in a dialog. The form builds a WhatsNewUiModelDescriptor that
 * fills itself with a web browser showing the text, and adds a bottom commands panel with a Close
 * button registered as the cancel button. The string constructor first runs the parameterless one,
 * which sets the localized title, and then stores the HTML. InitializeComponent reads htmlText, so
 * the browser shows whatever value the field holds when that method runs.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using System.Drawing;
using System.Linq;
using System.Text;

namespace Fendezo.Muitine.Core.Application
{
    public class WhatsNewUiModelForm : UiModelForm
    {
        WhatsNewUiModelDescriptor descriptor;

        public WhatsNewUiModelForm(string htmlText):this()
        {
            this.htmlText = htmlText;
        }

        public override bool IgnoreMaxMdiChildren => true;
        /// <summary>
        /// Defaults to an empty string, so a form made with the parameterless constructor shows an
        /// empty page.
        /// </summary>
        string htmlText = "";
        protected override void InitializeComponent()
        {
            base.InitializeComponent();

            descriptor = new WhatsNewUiModelDescriptor();
            descriptor.Initialize(Factory, htmlText);
            descriptor.UiDockStyle = UiDockStyle.Fill;

            IUiControl main = descriptor.GetControl();
            UiControls.Add(main);

            UiControls.Add(GetCommandsPanel());
        }

        public WhatsNewUiModelForm()
        {
            Text = Fendezo.Klevas.Lang.GetString("WhatsNew");
        }

        private IUiContainer GetCommandsPanel()
        {
            IUiInputContainer panel = Factory.UserInterface.Containers.InputContainer;
            panel.UiDockStyle = UiDockStyle.None;
            panel.UiAnchorStyle = UiAnchorStyle.None;

            IUiBindableControl button = Factory.UserInterface.Buttons.Button;
            button.Caption = LangSys.GetString("Close");
            button.Click += OnCancelClick;
            CancelButton = button;
            panel.Set(button, 1, 0);
            panel.Height = button.Height + 10;//10 - extra space
            panel.UiPadding.All(5);
            button.TabIndex = 0;


            IUiContainer result = Factory.UserInterface.Containers.CommandsPanel;
            // The outer panel adds 22 pixels of width and 5 of height around the inner one; with a
            // 23-pixel button, the inner panel is 33 high and the outer 38.
            result.Size = new Size(panel.Size.Width + 22, panel.Size.Height + 5);
            result.UiDockStyle = UiDockStyle.Bottom;
            result.AddControl(panel);

            return result;
        }

    }

    public class WhatsNewUiModelDescriptor :  UiModelContainer
    {
        public WhatsNewUiModelDescriptor()
        {
            this.UiDockStyle = UiDockStyle.Fill;
        }


        /// <summary>
        /// base.Initialize runs first, so the factory is set before the container and browser are
        /// built.
        /// </summary>
        public  void Initialize(Factory factory, string htmlText)
        {
            base.Initialize(factory);

            IUiContainer container = factory.UserInterface.Containers.EditContainer;
            container.BackColor = Color.Green;
            container.UiDockStyle = UiDockStyle.Fill;
            container.Resizable = true;

            IUiWebBrowser edit = factory.UserInterface.WebBrowsers.WebBrowser;
            // The browser is given the HTML directly as document text instead of loading it from a
            // file or address.
            edit.DocumentText = htmlText;
            edit.UiDockStyle = UiDockStyle.Fill;
            edit.Resizable = true;
            container.AddControl(edit);
            UiControls.Add(container);
        }
    }
}
