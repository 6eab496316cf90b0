/*
 * Provides an edit form for the notes field Pastab of a BD header. The form creates a
 * PastabosUiModelController in edit mode for the given row. The descriptor lays out a caption
 * followed by the notes text box, which the controller builds lazily. The accept button is
 * relabelled and the cancel button hidden.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Customs.BD.Header;
using System.Threading.Tasks;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Orm;
namespace Fendezo.Muitine.Customs.Bd
{
    public class PastabosUiModelForm : MuitineEditForm
    {
        public PastabosUiModelForm(): base(controller => new PastabosUiModelDescriptor(controller as PastabosUiModelController))
        {
            UiFormStyle = UiFormStyle.PanelBorderStyle;
            this.Text = Lang.GetString("BDNotes");
        }
        protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
        {
            // The row is cast with as, so a row that is not a BDHeader reaches the controller as
            // null.
            return new PastabosUiModelController(factory, dataSource as BDHeader) { IsEditMode = true };
        }
        protected override IUiContainer GetCommandsContainer()
        {
            var cc = base.GetCommandsContainer();
            // The accept button is relabelled only when one exists, but the cancel button is
            // hidden without a null check.
            if(this.AcceptButton != null)
                this.AcceptButton.Text = Lang.GetString("Testi");
            CancelButton.Visible = false;
            return cc;
        }
        protected override async Task AcceptAction()
        {
            
            await base.AcceptAction();
            
        }
        /// <summary>
        /// Prompts for accepting changes use the exclamation style.
        /// </summary>
        protected override int AcceptChangesWarnBox() { return (int)ActionBoxWarn.Exclamation; }
    }
    public class PastabosUiModelController : MuitineUiModelController<BDHeader>
    {
        private System.Lazy<IUiBindableControl> pastabosTextBox;


        public PastabosUiModelController() : base() { }
        public PastabosUiModelController(Klevas.Core.Controls.Factory factory, BDHeader dataSource) : base(factory, dataSource) { }
        public IUiBindableControl PastabosTextBox { get => pastabosTextBox.Value; }
        protected override void InitializeControls()
        {
            base.InitializeControls();
            this.pastabosTextBox = new System.Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.Pastab, 0, 320));
        }
    }
    public class PastabosUiModelDescriptor : UiModelDescriptor<PastabosUiModelController>
    {
        public PastabosUiModelDescriptor(PastabosUiModelController controller) : base(controller)
        {

        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            // The caption goes first and a line break follows it, so the notes box sits on the
            // next line; a simple group closes the layout.
            this.Add(controller.GetDocumentCaption(Klevas.Lang.GetString("BDNotes"),11,200), false).Add(new UiModelNextLine(), false);
            this.Add(controller.PastabosTextBox, false).Add(new UiModelGroupSimple(), false);

        }
    }
}
