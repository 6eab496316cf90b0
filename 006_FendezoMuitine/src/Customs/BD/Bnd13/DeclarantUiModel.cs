/*
 * Edits declarant data held in a BDHeaderListItem. The controller builds each control lazily, on
 * first access to its property. Changing the DeklPaz picker makes the data source recompute its
 * fields, then rebinds the dependent controls. The address boxes are read-only: entering one opens
 * an address editor through a temporary BdCompany and writes both lines back. The descriptor
 * places labels and controls at fixed pixel positions. The form shows them as a tool window whose
 * controller is in edit mode.
 */
using System;
using System.Drawing;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Header;
using Fendezo.Muitine.Customs.BD.HeaderLists;

namespace Fendezo.Muitine.Customs.Bd.Bnd13
{
    public class DeclarantUiModelController : MuitineUiModelController<BDHeaderListItem>
    {
        /// <summary>
        /// Each field stays null until InitializeControls runs, so reading any control property
        /// before that throws. Each control is built on the first read of its property.
        /// </summary>
        private Lazy<IUiBindableControl> deklTipTextBox;
        private Lazy<IUiBindableControl> deklPazPicker;
        private Lazy<IUiBindableControl> fImEk_KodTextBox;
        private Lazy<IUiBindableControl> fKodasTextBox;
        private Lazy<IUiBindableControl> fAEOStatPicker;
        private Lazy<IUiBindableControl> title1TextBox;
        private Lazy<IUiBindableControl> title2TextBox;
        private Lazy<IUiBindableControl> address1TextBox;
        private Lazy<IUiBindableControl> address2TextBox;

        public DeclarantUiModelController()
        {
        }

        public DeclarantUiModelController(Factory factory, BDHeaderListItem dataSource) : base(factory, dataSource)
        {
        }

        public IUiBindableControl DeklTipTextBox
        {
            get
            {
                return deklTipTextBox.Value;
            }
        }

        public IUiBindableControl DeklPazPicker
        {
            get
            {
                return deklPazPicker.Value;
            }
        }

        public IUiBindableControl FImEk_KodTextBox
        {
            get
            {
                return fImEk_KodTextBox.Value;
            }
        }

        public IUiBindableControl FKodasTextBox
        {
            get
            {
                return fKodasTextBox.Value;
            }
        }

        public IUiBindableControl FAEOStatPicker
        {
            get
            {
                return fAEOStatPicker.Value;
            }
        }

        public IUiBindableControl Address1TextBox
        {
            get
            {
                return address1TextBox.Value;
            }
        }

        public IUiBindableControl Address2TextBox
        {
            get
            {
                return address2TextBox.Value;
            }
        }

        public IUiBindableControl Title1TextBox
        {
            get
            {
                return title1TextBox.Value;
            }
        }

        public IUiBindableControl Title2TextBox
        {
            get
            {
                return title2TextBox.Value;
            }
        }

        protected override void InitializeControls()
        {
            base.InitializeControls();
            // Each factory reads dataSource only when its control is first requested, not when
            // InitializeControls runs.
            deklTipTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.DeklTip));
            deklPazPicker = new Lazy<IUiBindableControl>(() => 
            {                
                var ctrl = GetDocumentPicker(dataSource.DeklPaz);
                // The handler is attached inside the factory, so it is attached once, when the
                // picker is first built.
                ctrl.ValueChangedEvent += UpdateFieldsAfterDeklPazChange;
                return ctrl;
            });
            fImEk_KodTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.FImek_Kod));
            fKodasTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.FKodas));
            fAEOStatPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(dataSource.FaeostatPicker));
            title1TextBox = new Lazy<IUiBindableControl>(() =>
            {
                var ctrl = GetDocumentDisplayLengthTextBox(dataSource.FPavad, width: 400);
                return ctrl;
            });
            title2TextBox = new Lazy<IUiBindableControl>(() =>
            {
                var ctrl = GetDocumentDisplayLengthTextBox(dataSource.FPavadS, width: 400);
                return ctrl;
            });

            // Both address boxes are read-only; only the first is a tab stop, so tabbing reaches
            // just the first box, whose Enter opens the editor.
            address1TextBox = new Lazy<IUiBindableControl>(() => GetAddressTextBox(dataSource.FAdres, true, 400));
            address2TextBox = new Lazy<IUiBindableControl>(() => GetAddressTextBox(dataSource.FAdresS, false, 400));
        }

        private void UpdateFieldsAfterDeklPazChange(object sender)
        {
            // UpdateFields recomputes the dependent values in the data source, then each dependent
            // control rebinds to them. Reading a property here builds that control if it was not
            // built yet. DeklTip and DeklPaz are not rebound.
            dataSource.UpdateFields();
            FImEk_KodTextBox.UpdateBinding();
            FKodasTextBox.UpdateBinding();
            FAEOStatPicker.UpdateBinding();
            Title1TextBox.UpdateBinding();
            Title2TextBox.UpdateBinding();
            Address1TextBox.UpdateBinding();
            Address2TextBox.UpdateBinding();
        }

        private IUiBindableControl GetAddressTextBox(IDocument data, bool tabStop = true, int width = 0)
        {
            var ctrl = GetDocumentDisplayLengthTextBox(data, width: width);
            // A null control is passed back unchanged, with no read-only setting and no Enter
            // handler.
            if (ctrl == null)
                return ctrl;

            ctrl.ReadOnly = true;
            if (!tabStop)
                ctrl.TabStop = false;
            ctrl.Enter += OnAddressTextBoxEnter;
            return ctrl;
        }

        private void OnAddressTextBoxEnter(object sender, EventArgs e)
        {

            // A temporary BdCompany over the document header receives both address lines. After
            // EditAddress returns, whatever its two lines then hold is copied back into the data
            // source.
            BdCompany bdCompany = new BdCompany(document: dataSource.Bd.Header, "", "", false)
            {
                Document = dataSource.Bd
            };

            bdCompany.Address1.Value = dataSource.FAdres.Value;
            bdCompany.Address2.Value = dataSource.FAdresS.Value;
            bdCompany.EditAddress();

            dataSource.FAdres.Value = bdCompany.Address1.Value;
            dataSource.FAdresS.Value = bdCompany.Address2.Value;
            // The controller reports the state change, then moves focus to the next control so
            // focus does not stay in the read-only box.
            OnDocumentStateChanged(this);
            if (sender is IUiBindableControl control)
                control.SelectNext();
        }
    }

    public class DeclarantUiModelDescriptor : MuitineDocumentUiModelDescriptor<DeclarantUiModelController>
    {
        public DeclarantUiModelDescriptor(DeclarantUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            // Labels end at the x=125 edge before the control column at x=130; for example, 10+115
            // and 34+91 both give 125. The AEO label ends at 383, just left of its picker at 390.
            Add(controller.GetLabelControl(Lang.GetString("AtstovavimoBudas")), new Rectangle(10, 8, 115, 17));
            Add(controller.GetLabelControl(Lang.GetString("PazymejimoNr")), new Rectangle(34, 32, 91, 17));
            Add(controller.GetLabelControl(Lang.GetString("EORIKodas")), new Rectangle(54, 56, 71, 17));
            Add(controller.GetLabelControl(Lang.GetString("ImAsmKodas")), new Rectangle(36, 80, 89, 17));
            Add(controller.GetLabelControl(Lang.GetString("AEOSertifikatoTipas")), new Rectangle(268, 80, 115, 17));
            Add(controller.GetLabelControl(Lang.GetString("PavadinimasLabel")), new Rectangle(48, 102, 77, 17));
            Add(controller.GetLabelControl(Lang.GetString("AdresasLabel")), new Rectangle(69, 146, 51, 17));

            // Single-line rows are 24 px apart (16, 40, 64, 88). The two title boxes and the two
            // address boxes are stacked 17 px apart, so the 21-px-high boxes overlap by 4 px.
            Add(controller.DeklTipTextBox, new Rectangle(130, 16, 25, 21));
            Add(controller.DeklPazPicker, new Rectangle(130, 40, 118, 21));
            Add(controller.FImEk_KodTextBox, new Rectangle(130, 64, 167, 21));
            Add(controller.FKodasTextBox, new Rectangle(130, 88, 110, 21));
            Add(controller.FAEOStatPicker, new Rectangle(390, 88, 63, 21));
            Add(controller.Title1TextBox, new Rectangle(130, 112, 321, 21));
            Add(controller.Title2TextBox, new Rectangle(130, 129, 321, 21));
            Add(controller.Address1TextBox, new Rectangle(130, 156, 321, 21));
            Add(controller.Address2TextBox, new Rectangle(130, 173, 321, 21));
        }
    }

    public class DeclarantUiModelForm : MuitineEditForm
    {
        /// <summary>
        /// The base receives a factory that turns a controller into this descriptor; it casts the
        /// controller to DeclarantUiModelController.
        /// </summary>
        public DeclarantUiModelForm() : base(controller => new DeclarantUiModelDescriptor(controller as DeclarantUiModelController))
        {
            UiFormStyle = UiFormStyle.ToolWindow;
            Text = Lang.GetString("SecondDeclarant");
        }

        protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
        {
            // The data source must be a BDHeaderListItem for the controller to get one; the
            // controller starts in edit mode.
            return new DeclarantUiModelController(factory, dataSource as BDHeaderListItem) { IsEditMode = true };
        }
    }
}
