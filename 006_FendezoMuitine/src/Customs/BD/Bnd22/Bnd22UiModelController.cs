/*
 * Builds the controls for the D48 and D49 fields of a BD document header, each bound to the
 * header's data. Each control sits behind a Lazy and is created the first time its property or
 * Value is read. InitializeControls has to run before any property is read, because the Lazy
 * fields stay null until then. Reading D48NContainer creates the edit-mode caption, text and
 * number controls, places them at fixed pixel positions and adds them to a white focus container.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.BD.Header;
using System;
using System.Drawing;

namespace Fendezo.Muitine.Customs.Bd.Bnd22
{
    /// <summary>
    /// Property getters read the Lazy fields directly, so reading one before InitializeControls
    /// throws NullReferenceException.
    /// </summary>
    public class Bnd22UiModelController : BdDocumentPartUiModelController<BDDocument>
    {
        Lazy<IUiControl> d48SarButton;
        Lazy<IUiBindableControl> d48PPicker;
        Lazy<IUiBindableControl> d48NTextBox;
        Lazy<IUiBindableControl> accessCodeTextBox;
        Lazy<IUiBindableControl> d49TPicker;
        Lazy<IUiBindableControl> d49KPicker;
        Lazy<IUiBindableControl> d49SPicker;
        Lazy<IUiBindableControl> d48NEditTextBox;
        Lazy<IUiBindableControl> d48sEditNumberBox;
        Lazy<IUiControl> d48NEditCaptionBox;
        Lazy<IUiControl> accessCodeCaptionBox;
        Lazy<IUiControl> d48sEditCaptionBox;
        Lazy<IUiControl> d48NContainer;
        Lazy<IUiControl> eurCaptionBox;


        public Bnd22UiModelController() : base() { }
        public Bnd22UiModelController(BdDocumentUiModelController parent, Klevas.Core.Controls.Factory factory, IOrmDataRow dataSource) : base(parent, factory, dataSource) { }
        public IUiControl D48SarButton { get => this.d48SarButton.Value; }
        public IUiBindableControl D48PPicker { get => this.d48PPicker.Value; }
        public IUiBindableControl D48NTextBox { get => this.d48NTextBox.Value; }
        public IUiBindableControl D49TPicker { get => this.d49TPicker.Value; }
        public IUiBindableControl D49KPicker { get => this.d49KPicker.Value; }
        public IUiBindableControl D49SPicker { get => this.d49SPicker.Value; }
        public IUiControl D48NContainer { get => this.d48NContainer.Value; }
        public IUiControl D48NEditTextBox { get => this.d48NEditTextBox.Value; }
        public IUiControl D48sEditNumberBox { get => this.d48sEditNumberBox.Value; }
        public void UpdateBindings()
        {
            
        }
        protected override void InitializeControls()
        {
            base.InitializeControls();

            // dataSource must be a DocumentGroup or the cast throws; if its Document is not a
            // BDDocument, bd is null and the next line throws.
            var bd = (((DocumentGroup)dataSource).Document as BDDocument);
            // The list reference is read once here, and both the button's list getter and its
            // descriptor use this same instance.
            var guaranteeList = bd.Header.D48.D48GuaranteeList;


            // The descriptor factory reads bd.Goods[0] only when it runs, so the goods collection
            // must hold at least one item by then.
            this.d48SarButton = new Lazy<IUiControl>(() => ListCheckBoxAndButtonUserControl<BDHeader>.GetPreparedControl(this.Factory, () => bd.Header.D48.D48SAR,
                () => guaranteeList,
                Lang.GetString("GuaranteeList"),
                document => new BdGuaranteeUiModelListDescriptor(document, guaranteeList, bd.Goods[0].D44.D44SPEC.Value),
                this, true, null, ""));

            this.d48PPicker = new Lazy<IUiBindableControl>(() => this.GetDocumentPicker(bd.Header.D48.D48P));
            this.d48NTextBox = new Lazy<IUiBindableControl>(() => this.GetDocumentTextBox(bd.Header.D48.D48N, 0, 155));

            // Unlike the other fields, this one is forced right away and its binding updated
            // during initialization, not on first access.
            this.accessCodeTextBox = new Lazy<IUiBindableControl>(() => this.GetDocumentTextBox(bd.Header.D48.AccessCode, 0, 155));
            this.accessCodeTextBox.Value.UpdateBinding();

            this.d48NEditCaptionBox = new Lazy<IUiControl>(() => this.GetDocumentCaption(Lang.GetString("PostponeDocumentNo"), 7, 50));
            this.accessCodeCaptionBox = new Lazy<IUiControl>(() => this.GetDocumentCaption(Lang.GetString("LoginCode"), 7, 50));
            this.d48sEditCaptionBox = new Lazy<IUiControl>(() => this.GetDocumentCaption(Lang.GetString("GuaranteeTotalLabel"), 7, 50));
            this.eurCaptionBox = new Lazy<IUiControl>(() => GetDocumentCaption("EUR", 11, 20)); 
            
            // Both this box and d48NTextBox are bound to D48N: the width-155 one goes into the
            // container through AddControl, and this width-170 one is the edit-mode focus control.
            this.d48NEditTextBox = new Lazy<IUiBindableControl>(() => this.GetDocumentTextBox(bd.Header.D48.D48N, 0, 170));
            this.d48sEditNumberBox = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(bd.Header.D48.D48S, 0, 130));
            
            // Lays out a 285 by 60 edit area in three rows at y 0, 20 and 40, with 110-wide
            // captions at x 0 and editors starting at x 110. Captions sit one or two pixels lower
            // than their editors. On the third row the 130-wide number box ends at x 240, so the
            // EUR caption at x 241 sits just after it.
            this.d48NContainer = new Lazy<IUiControl>(() =>
            {
                var result = this.Factory.UserInterface.Containers.FocusContainer;
                result.BackColor = Color.White;
                result.HeightOfEditMode = 60;
                result.WidthOfEditMode = 285;
                result.AutoSize = false;
                // AutoSize is turned off before Width and Height are set, so the fixed sizes below
                // are what the captions get.
                this.d48NEditCaptionBox.Value.AutoSize = false;
                this.accessCodeCaptionBox.Value.AutoSize = false;
                this.d48sEditCaptionBox.Value.AutoSize = false;

                this.d48NEditCaptionBox.Value.Width = 110;
                this.d48sEditCaptionBox.Value.Width = 110;
                this.accessCodeCaptionBox.Value.Width = 110;
                

                this.d48NEditCaptionBox.Value.Height = 17;
                this.d48sEditCaptionBox.Value.Height = 17;

                this.d48NEditCaptionBox.Value.BackColor = Color.White;
                this.accessCodeCaptionBox.Value.BackColor = Color.White;
                this.d48sEditCaptionBox.Value.BackColor = Color.White;

                this.d48NEditCaptionBox.Value.Location = new Point(0, 2);
                this.d48NEditTextBox.Value.Location = new Point(110, 0);

                this.accessCodeCaptionBox.Value.Location = new Point(0, 21);
                this.accessCodeTextBox.Value.Location = new Point(110, 20);

                this.d48sEditCaptionBox.Value.Location = new Point(0, 41);
                this.d48sEditNumberBox.Value.Location = new Point(110, 40);

                eurCaptionBox.Value.Location = new Point(241, 40);

                // The edit controls also get the same localized captions used for their caption
                // boxes.
                this.d48NEditTextBox.Value.Caption = Lang.GetString("PostponeDocumentNo");
                this.d48sEditNumberBox.Value.Caption = Lang.GetString("GuaranteeTotalLabel");

                // d48NTextBox goes in through AddControl, while the caption boxes, edit controls
                // and EUR caption go in through AddFocusControl.
                result.AddControl(this.d48NTextBox.Value);
                result.AddFocusControl(this.d48NEditCaptionBox.Value);
                result.AddFocusControl(this.d48NEditTextBox.Value);
                result.AddFocusControl(this.accessCodeCaptionBox.Value);
                result.AddFocusControl(this.accessCodeTextBox.Value);
                result.AddFocusControl(this.d48sEditCaptionBox.Value);
                result.AddFocusControl(this.d48sEditNumberBox.Value);
                result.AddFocusControl(this.eurCaptionBox.Value);

                return result;
            });

            // The D49 pickers do not depend on the container and are created only when their
            // properties are first read.
            this.d49TPicker = new Lazy<IUiBindableControl>(() => this.GetDocumentPicker(bd.Header.D49.D49T));
            this.d49KPicker = new Lazy<IUiBindableControl>(() => this.GetDocumentPicker(bd.Header.D49.D49K));
            this.d49SPicker = new Lazy<IUiBindableControl>(() => this.GetDocumentPicker(bd.Header.D49.D49S));  

        }
    }
}
