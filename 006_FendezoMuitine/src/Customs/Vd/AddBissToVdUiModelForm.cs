/*
 * A modal, resizable tool window that shows the controller's goods controls, each in edit mode, in
 * a scrolling panel above an OK button. Accepting runs the base accept and then calls the
 * document's PrepareVdBis.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Customs.BD;
using System.Drawing;

namespace Fendezo.Muitine.Customs.Vd
{
    /// <summary>
    /// Dialog listing the goods of the declaration with a check box each; accepting it writes the
    /// marks into the goods' VDWAS and closes with OK.
    /// </summary>
    public class AddBissToVdUiModelForm : UiModelForm
    {
        private readonly BDDocument bd;

        public AddBissToVdUiModelForm()
        {
            UiFormStyle = UiFormStyle.ModalSizableToolWindow;
            Text = Lang.GetString("Itraukti/pasalintiPrekesVD");
            CloseOnEscape = true;
        }

        public AddBissToVdUiModelForm(BDDocument bd)
            : this()
        {
            this.bd = bd;
        }

        /// <summary>
        /// The controller must be an AddBisToVdUiModelController, or the cast throws. Controls
        /// stack 2 px apart, so three of 20 px land at y 0, 22 and 44.
        /// </summary>
        protected override void InitializeComponent()
        {
            base.InitializeComponent();
            var controller = (AddBisToVdUiModelController)Controller;
            var list = Factory.UserInterface.Containers.Panel;
            list.AutoScroll = true;
            list.UiAnchorStyle = UiAnchorStyle.Left | UiAnchorStyle.Top | UiAnchorStyle.Right | UiAnchorStyle.Bottom;
            list.Location = new Point(10, 10);
            list.Size = new Size(300, 300);

            int y = 0;
            foreach (var good in controller.GoodControls)
            {
                var control = good.GetControl();
                control.Location = new Point(0, y);
                control.Width = 280;
                good.IsEditMode = true;
                list.AddControl(control);
                y += control.Height + 2;
            }
            UiControls.Add(list);

            var accept = Factory.UserInterface.Buttons.Button;
            accept.Location = new Point(150, 320);
            accept.UiAnchorStyle = UiAnchorStyle.Left | UiAnchorStyle.Bottom;
            accept.Text = Lang.GetString("OK");
            accept.Click += OnAcceptClick;
            UiControls.Add(accept);
            AcceptButton = accept;

            InitialSize = new Size(340, 390);
        }

        /// <summary>
        /// The goods marked are laid out on the VD's additional sheets.
        /// </summary>
        protected override async System.Threading.Tasks.Task AcceptAction()
        {
            await base.AcceptAction();
            // A form made with the parameterless constructor has no document, so only the base
            // accept runs.
            bd?.PrepareVdBis();
        }

        public new IUiForm GetControl()
        {
            return (IUiForm)base.GetControl();
        }
    }
}
