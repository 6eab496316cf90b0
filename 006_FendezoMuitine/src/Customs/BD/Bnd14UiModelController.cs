/*
 * Builds the input controls for one part of a BD customs document header: fields D10 to D28 plus a
 * responsible-person block, each bound to the matching field of dataSource.Header. Every control
 * is created lazily on first access through its public property. InitializeControls sets up those
 * lazy factories and subscribes to changes of the goods' country codes. UpdateScreenElements then
 * recalculates visibility and edit mode of the links and copy buttons from the current header
 * state. The button handlers write into header or goods fields, and most then call
 * OnDocumentStateChanged. The Lazy fields stay null until InitializeControls assigns them, so
 * reading any control property before that throws a NullReferenceException.
 */
#region

using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.Bd.MIF;
using System;

#endregion

namespace Fendezo.Muitine.Customs.Bd {
    public class Bnd14UiModelController : BdDocumentPartUiModelController<BDDocument> {
        /// <summary>
        /// Each Lazy field is assigned in InitializeControls and builds its control only when the
        /// matching property below is first read.
        /// </summary>
        private Lazy<IUiBindableControl> d10TextBox;
        private Lazy<IUiBindableControl> d11TextBox;
        private Lazy<IUiBindableControl> d12TextBox;
        private Lazy<IUiBindableControl> d15APicker;
        private Lazy<IUiControl> d15AClearLink;
        private Lazy<IUiBindableControl> d15PTextBox;
        private Lazy<IUiBindableControl> d16KPicker;
        private Lazy<IUiBindableControl> d16PTextBox;
        private Lazy<IUiBindableControl> d17APicker;
        private Lazy<IUiBindableControl> regionOfDestinationPicker;
        private Lazy<IUiControl> d17AClearLink;
        private Lazy<IUiBindableControl> d17PTextBox;
        private Lazy<IUiBindableControl> d20KPicker;
        private Lazy<IUiBindableControl> d20PTextBox;
        private Lazy<IUiBindableControl> d20VTextBox;
        private Lazy<IUiBindableControl> d22BTextBox;
        private Lazy<IUiBindableControl> d22VTextBox;
        private Lazy<IUiBindableControl> d23LgTextBox;
        private Lazy<IUiBindableControl> d23TextBox;
        private Lazy<IUiBindableControl> d24Picker;
        private Lazy<IUiBindableControl> d28B1TextBox;
        private Lazy<IUiBindableControl> d28B2TextBox;
        private Lazy<IUiBindableControl> d28KTextBox;
        private Lazy<IUiBindableControl> d28STextBox;
        private Lazy<IUiControl> mifButton;
        private Lazy<ResponsiblePersonInputControls> responsibleControls;
        private Lazy<IUiControl> copyD20FromD2Button;
        private Lazy<IUiControl> copyD20FromD8Button;
        private Lazy<IUiControl> copyD28FromD02Button;
        private Lazy<IUiControl> copyD28FromD14Button;
        private Lazy<IUiControl> skaiciusCaptionBox;
        private Lazy<IUiControl> actualSumCountButton;

        public Bnd14UiModelController() { }

        public Bnd14UiModelController(BdDocumentUiModelController parent, Factory factory, IOrmDataRow dataSource)
            : base(parent, factory, dataSource) {
        }

        #region Controls

        /// <summary>
        /// Reading a property creates the control on first access and returns that same instance on
        /// every later read, so event handlers and settings applied to it persist.
        /// </summary>
        public IUiBindableControl D10TextBox => d10TextBox.Value;

        public IUiBindableControl D11TextBox => d11TextBox.Value;

        public IUiBindableControl D12TextBox => d12TextBox.Value;

        public IUiBindableControl D15APicker => d15APicker.Value;

        public IUiControl D15AClearLink => d15AClearLink.Value;

        public IUiBindableControl D15PTextBox => d15PTextBox.Value;

        public IUiBindableControl D16KPicker => d16KPicker.Value;

        public IUiBindableControl D16PTextBox => d16PTextBox.Value;

        public IUiBindableControl D17APicker => d17APicker.Value;

        public IUiBindableControl RegionOfDestinationPicker => regionOfDestinationPicker.Value;

        public IUiControl D17AClearLink => d17AClearLink.Value;

        public IUiBindableControl D17PTextBox => d17PTextBox.Value;

        public IUiBindableControl D20KPicker => d20KPicker.Value;

        public IUiBindableControl D20PTextBox => d20PTextBox.Value;

        public IUiBindableControl D20VTextBox => d20VTextBox.Value;

        public IUiBindableControl D22BTextBox => d22BTextBox.Value;

        public IUiControl ActualSumCountButton => actualSumCountButton.Value;

        public IUiBindableControl D22VTextBox => d22VTextBox.Value;

        public IUiBindableControl D23LgTextBox => d23LgTextBox.Value;

        public IUiBindableControl D23TextBox => d23TextBox.Value;

        public IUiBindableControl D24Picker => d24Picker.Value;

        public IUiBindableControl D28B1TextBox => d28B1TextBox.Value;

        public IUiBindableControl D28B2TextBox => d28B2TextBox.Value;

        public IUiBindableControl D28KTextBox => d28KTextBox.Value;

        public IUiBindableControl D28STextBox => d28STextBox.Value;

        public IUiControl MifButton => mifButton.Value;

        public ResponsiblePersonInputControls ResponsibleControls => responsibleControls.Value;

        public IUiControl CopyD20FromD2Button => copyD20FromD2Button.Value;

        public IUiControl CopyD20FromD8Button => copyD20FromD8Button.Value;

        public IUiControl CopyD28FromD02Button => copyD28FromD02Button.Value;

        public IUiControl CopyD28FromD14Button => copyD28FromD14Button.Value;

        public IUiControl SkaiciusCaptionBox => skaiciusCaptionBox.Value;

        #endregion


        public void UpdateBindings() {
        }

        #region InitializeControls

        /// <summary>
        /// The base initialization runs first, then each Lazy is pointed at the header field its
        /// control edits; nothing is built yet at this point.
        /// </summary>
        protected override void InitializeControls() {
            base.InitializeControls();
            BDDocument bdDocument = dataSource.Document as BDDocument;
            responsibleControls = new Lazy<ResponsiblePersonInputControls>(() => new ResponsiblePersonInputControls(dataSource.Header.D09, this));

            d10TextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.Header.D10));

            d11TextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.Header.D11));

            // The MIF button is enabled here unconditionally; whether it can actually be used is
            // decided later by its IsEditMode in UpdateScreenElements.
            mifButton = new Lazy<IUiControl>(() => {
                var button = GetDocumentButton(Lang.GetString("Mif"), CallMif);
                button.Enabled = true;
                return button;
            });

            d12TextBox = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(dataSource.Header.D12));

            d15PTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.Header.D15.D15P));
            d15APicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(dataSource.Header.D15.D15A));
            // The link runs ClearAllGoodsD15A. It is kept out of the tab order and drawn with a
            // transparent background, and its tooltip text is assigned once the control's handle
            // has been created rather than at construction.
            d15AClearLink = new Lazy<IUiControl>(() => {
                var control = GetLink(Lang.GetString("Specify"), ClearAllGoodsD15A, 7);
                control.TabStop = false;
                control.BackColor = System.Drawing.Color.Transparent;
                control.HandleCreated += (sender, e) => control.ToolTipText = Lang.GetString("CountryCodeProvidedInGood");
                return control;
            });

            d16PTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.Header.D16.D16P));
            d16KPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(dataSource.Header.D16.D16K));

            d17PTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.Header.D17.D17P));
            d17APicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(dataSource.Header.D17.D17A));

            regionOfDestinationPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(dataSource.Header.D17.RegionOfDestination));

            // Same setup as the D15A link, but clicking it clears the D17A country codes on the
            // goods instead.
            d17AClearLink = new Lazy<IUiControl>(() => {
                var control = GetLink(Lang.GetString("Specify"), ClearAllGoodsD17A, 7);
                control.TabStop = false;
                control.BackColor = System.Drawing.Color.Transparent;
                control.HandleCreated += (sender, e) => control.ToolTipText = Lang.GetString("CountryCodeProvidedInGood");
                return control;
            });

            // Whenever any good's country changes, UpdateScreenElements runs again, so the D15A
            // and D17A links can appear or disappear without the user touching the header.
            dataSource.Goods.OneOfTheGoodsCountryHasBeenChanged += (sender, e) => UpdateScreenElements();

            d20PTextBox = new Lazy<IUiBindableControl>(() => GetDocumentDisplayLengthTextBox(dataSource.Header.D20.D20P));
            d20KPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(dataSource.Header.D20.D20K));
            // Relies on GetDocumentTextBox returning an IUiBindableTextBox; otherwise the as-cast
            // yields null and setting SelectOnEntry throws. SelectOnEntry selects the existing
            // text when the box receives focus.
            d20VTextBox = new Lazy<IUiBindableControl>(() => {
                var control = GetDocumentTextBox(dataSource.Header.D20.D20V) as IUiBindableTextBox;
                control.SelectOnEntry = true;
                return control;
            });
            // Although stored as d22VTextBox, D22V is built with GetDocumentPicker and is edited
            // through a picker.
            d22VTextBox = new Lazy<IUiBindableControl>(() => GetDocumentPicker(dataSource.Header.D22.D22V));
            d22BTextBox = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(dataSource.Header.D22.D22B));

            // The small sum button beside D22 recalculates the document sums through
            // CalculateActualSum when clicked.
            actualSumCountButton = new Lazy<IUiControl>(() => GetSumButton(CalculateActualSum));

            d23LgTextBox = new Lazy<IUiBindableControl>(() => GetDocumentIntegerTextBox(dataSource.Header.D23.D23Lg));
            d23TextBox = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(dataSource.Header.D23.D23));

            d24Picker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(dataSource.Header.D24));

            // D28 is the bank block: S maps to the account, K to the bank code, and B1 and B2 to
            // the two bank title lines.
            d28STextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.Header.D28.BankAccount));
            d28B1TextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.Header.D28.BankTitle1));
            d28B2TextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.Header.D28.BankTitle2));
            d28KTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.Header.D28.BankCode));

            // The four copy buttons fill D20 or D28 from another party's data; their handlers are
            // in the Buttons calls region.
            copyD20FromD2Button = new Lazy<IUiControl>(() => GetDocumentButton(Lang.GetString("FromL2"), CallD20FromD2Copy));

            copyD20FromD8Button = new Lazy<IUiControl>(() => GetDocumentButton(Lang.GetString("From8"), CallD20FromD8Copy));

            copyD28FromD02Button = new Lazy<IUiControl>(() => GetDocumentButton(Lang.GetString("From28"), CallD28FromD02Copy));

            copyD28FromD14Button = new Lazy<IUiControl>(() => GetDocumentButton(Lang.GetString("FromL14"), CallD28FromD14Copy));


            skaiciusCaptionBox = new Lazy<IUiControl>(() => GetDocumentCaption(Lang.GetString("Skaicius"), 7));
        }

        #endregion

        #region UpdateScreenElements

        public override void UpdateScreenElements() {
            base.UpdateScreenElements();
            // A clear link is shown only when its header country field is hidden and flagged
            // MustHideEditing; in any other combination it is hidden.
            D15AClearLink.Visible = (!dataSource.Header.D15.D15A.IsVisible &&
                                    dataSource.Header.D15.D15A.MustHideEditing);
            D17AClearLink.Visible = (!dataSource.Header.D17.D17A.IsVisible &&
                                     dataSource.Header.D17.D17A.MustHideEditing);

            // Each D20 copy button is editable only while its source block is filled. For example,
            // with D02 empty and D08 filled, only the From 8 button can be used.
            CopyD20FromD2Button.IsEditMode = !dataSource.Bd.Header.D02.IsEmpty;
            CopyD20FromD8Button.IsEditMode = !dataSource.Bd.Header.D08.IsEmpty;

            // Both D20 copy buttons are visible only while the document can be saved and D20K is
            // editable.
            CopyD20FromD2Button.Visible = dataSource.CanSave && dataSource.Bd.Header.D20.D20K.IsEditable;
            CopyD20FromD8Button.Visible = dataSource.CanSave && dataSource.Bd.Header.D20.D20K.IsEditable;

            // The "From28" button copies bank details from D02, so it is tied to D02 being
            // filled in. It is hidden whenever the D28 bank account cannot be edited.
            CopyD28FromD02Button.IsEditMode = !dataSource.Bd.Header.D02.IsEmpty;
            CopyD28FromD14Button.IsEditMode = !dataSource.Bd.Header.D14.IsEmpty;

            // Unlike the D20 buttons, the D28 copy buttons ignore CanSave; only the editability of
            // the D28 bank account decides whether they are shown.
            CopyD28FromD02Button.Visible = dataSource.Bd.Header.D28.BankAccount.IsEditable;
            CopyD28FromD14Button.Visible = dataSource.Bd.Header.D28.BankAccount.IsEditable;

            // MIF is editable for every document kind except Bc and B.
            MifButton.IsEditMode = dataSource.Bd.Header.DocumentType != Messages.CustomsDocumentKind.Bc &&
                                   dataSource.Bd.Header.DocumentType != Messages.CustomsDocumentKind.B;

            // The responsible-person buttons are refreshed on every pass, so their state follows
            // the same triggers as the rest of this part.
            ResponsibleControls.UpdateButtonsState();
        }

        #endregion

        #region Buttons calls

        private void CallD28FromD14Copy() {
            // Nothing is copied from an empty D14, so bank details already entered in D28 stay.
            if (dataSource.Bd.Header.D14.IsEmpty)
                return;
            // All four D28 fields are overwritten. If D14 has an account but an empty second
            // title, D28's BankTitle2 is cleared. Unlike the D20 copies, no OnDocumentStateChanged
            // follows.
            dataSource.Bd.Header.D28.BankAccount.Value = dataSource.Bd.Header.D14.BankAccount.Value;
            dataSource.Bd.Header.D28.BankCode.Value = dataSource.Bd.Header.D14.BankCode.Value;
            dataSource.Bd.Header.D28.BankTitle1.Value = dataSource.Bd.Header.D14.BankTitle1.Value;
            dataSource.Bd.Header.D28.BankTitle2.Value = dataSource.Bd.Header.D14.BankTitle2.Value;
        }

        private void CallD28FromD02Copy() {
            // Nothing is copied from an empty D02, so bank details already entered in D28 stay.
            if (dataSource.Bd.Header.D02.IsEmpty)
                return;
            // As with the D14 copy, every bank field is replaced, including with empty D02 values,
            // and no state-change notification is raised.
            dataSource.Bd.Header.D28.BankAccount.Value = dataSource.Bd.Header.D02.BankAccount.Value;
            dataSource.Bd.Header.D28.BankCode.Value = dataSource.Bd.Header.D02.BankCode.Value;
            dataSource.Bd.Header.D28.BankTitle1.Value = dataSource.Bd.Header.D02.BankTitle1.Value;
            dataSource.Bd.Header.D28.BankTitle2.Value = dataSource.Bd.Header.D02.BankTitle2.Value;
        }

        /// <summary>
        /// There is no empty-source guard here. The button's edit mode, set in
        /// UpdateScreenElements, is what ties this copy to D08 being filled.
        /// </summary>
        private void CallD20FromD8Copy() {
            dataSource.Bd.Header.D20.FromCompany(dataSource.Bd.Header.D08);
            OnDocumentStateChanged(this);
        }

        private void CallD20FromD2Copy() {
            dataSource.Bd.Header.D20.FromCompany(dataSource.Bd.Header.D02);
            OnDocumentStateChanged(this);
        }

        /// <summary>
        /// The dialog form is created inside the factory delegate and initialized with the whole BD
        /// document. Once ShowDialog returns, focus moves to the D15A picker and a state change is
        /// raised, since the dialog may have altered the data.
        /// </summary>
        private void CallMif() {
            UiSystem.ShowDialog(() => {
                var form = new MIFUiModelForm();
                form.Initialize(Factory, dataSource.Bd);
                return form.GetControl() as IUiForm;
            });
            D15APicker.Focus();
            OnDocumentStateChanged(this);
        }

        /// <summary>
        /// Every good with a non-null D15A value gets an empty string, and goods whose value is
        /// null are left untouched. The header D15A is then flagged MustUpdate, and the screen is
        /// refreshed so the link's visibility reflects the new state. Focus on the picker is
        /// requested through UiSystem.StartNew instead of directly.
        /// </summary>
        private void ClearAllGoodsD15A() {
            dataSource?.Goods?.ForEach(good => {
                if (good.D15A?.Value != null) good.D15A.Value = "";
            });
            if (dataSource?.Header?.D15?.D15A != null) dataSource.Header.D15.D15A.MustUpdate = true;
            UpdateScreenElements();
            OnDocumentStateChanged(this);
            UiSystem.StartNew(() => D15APicker.Focus());
        }

        /// <summary>
        /// Mirrors ClearAllGoodsD15A for the D17A country codes on the goods and the header D17A
        /// picker.
        /// </summary>
        private void ClearAllGoodsD17A() {
            dataSource?.Goods?.ForEach(good => {
                if (good.D17A?.Value != null) good.D17A.Value = "";
            });
            if (dataSource?.Header?.D17?.D17A != null) dataSource.Header.D17.D17A.MustUpdate = true;
            UpdateScreenElements();
            OnDocumentStateChanged(this);
            UiSystem.StartNew(() => D17APicker.Focus());
        }

        #endregion

        #region Interface elements

        /// <summary>
        /// Setting the minimum, maximum and current size to the same value fixes the button at 24
        /// by 24 so layout cannot stretch it. White pixels of the icon are made transparent, and
        /// the button is kept out of the tab order.
        /// </summary>
        private IUiControl GetSumButton(EventHandler action) {
            var button = Factory.UserInterface.Buttons.PictureButton;

            var newSize = new System.Drawing.Size(24, 24);
            button.MinimumSize = newSize;
            button.MaximumSize = newSize;
            button.Size = newSize;

            var image = Fendezo.Muitine.Resources.BitmapResources.sum.ToBitmap();
            image.MakeTransparent(System.Drawing.Color.White);
            button.BackgroundImage = image;

            button.Click += action;
            button.TabStop = false;

            return button;
        }

        /// <summary>
        /// A failure in CalculateSums is shown to the user as a warning with the exception's
        /// message instead of escaping the click handler. OnDocumentStateChanged is raised only
        /// when the calculation succeeds.
        /// </summary>
        private void CalculateActualSum(object sender, EventArgs e) {
            try {
                dataSource.CalculateSums();
                OnDocumentStateChanged(this);
            } catch (System.Exception exception) {
                UiWarnBox.Show(exception.Message);
            }
        }

        #endregion
    }
}
