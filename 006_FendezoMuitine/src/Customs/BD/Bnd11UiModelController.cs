/*
 * Builds the controls for the header of a BD customs declaration and keeps their state in step
 * with the header data. InitializeControls wraps almost every control in a Lazy, so a control is
 * only built, bound and wired to its events when its property is first read. The D30/D30S and
 * D21Sar change handlers are the exception: they are attached straight away. UpdateScreenElements
 * refreshes the sender, receiver and declarant groups and then sets visibility and enabled state
 * from the segment type, declarant type, document kind and save rights. It also clears one of the
 * two mutually exclusive D30 fields. The L18/L21 copy button runs CallD18FromD21Copy, which moves
 * type and place values between the D18 and D21 pairs.
 */
namespace Fendezo.Muitine.Customs.Bd
{
    using Fendezo.Klevas;
    using Fendezo.Klevas.Core.Controls;
    using Fendezo.Muitine.Basic.Classification;
    using Fendezo.Muitine.Basic.Classification.PrekiuBuvimoVietos;
    using Fendezo.Muitine.Core.Controls;
    using Fendezo.Muitine.Core.Document;
    using Fendezo.Muitine.Customs.BD;
    using Fendezo.Muitine.Customs.BD.Header;
    using Fendezo.Muitine.Customs.Bd.Bnd13;
    using Fendezo.Muitine.Customs.Messages;
    using Fendezo.Muitine.Resources;
    using System;
    using System.Drawing;

    /// <summary>
    /// UI model controller for the header part of the declaration.
    /// </summary>
    public class Bnd11UiModelController : BdDocumentPartUiModelController<BDDocument>
    {
        /// <summary>
        /// Each Lazy field in this class is assigned only in InitializeControls. Until then it is
        /// null, and reading the matching property throws a NullReferenceException. After that, the
        /// first read builds the control and later reads return the same instance.
        /// </summary>
        private Lazy<IUiControl> d18SarButton;

        public IUiControl D18SarButton
        {
            get
            {
                return d18SarButton.Value;
            }
        }

        private Lazy<IUiBindableControl> d18SPicker;

        public IUiBindableControl D18SPicker
        {
            get
            {
                return d18SPicker.Value;
            }
        }

        private Lazy<IUiBindableControl> d18TTextBox;

        public IUiBindableControl D18TTextBox
        {
            get
            {
                return d18TTextBox.Value;
            }
        }

        private Lazy<IUiBindableControl> d19TextBox;

        public IUiBindableControl D19TextBox
        {
            get
            {
                return d19TextBox.Value;
            }
        }

        private Lazy<IUiControl> d21SarButton;

        public IUiControl D21SarButton
        {
            get
            {
                return d21SarButton.Value;
            }
        }

        private Lazy<IUiBindableControl> d21SPicker;

        public IUiBindableControl D21SPicker
        {
            get
            {
                return d21SPicker.Value;
            }
        }

        private Lazy<IUiBindableControl> d21TTextBox;

        public IUiBindableControl D21TTextBox
        {
            get
            {
                return d21TTextBox.Value;
            }
        }

        private Lazy<IUiControl> dL18L21Button;

        public IUiControl DL18L21Button
        {
            get
            {
                return dL18L21Button.Value;
            }
        }

        private Lazy<IUiBindableControl> d25SPicker;

        public IUiBindableControl D25SPicker
        {
            get
            {
                return d25SPicker.Value;
            }
        }

        private Lazy<IUiBindableControl> d26SPicker;

        public IUiBindableControl D26SPicker
        {
            get
            {
                return d26SPicker.Value;
            }
        }

        private Lazy<IUiBindableControl> d27VPicker;

        public IUiBindableControl D27VPicker
        {
            get
            {
                return d27VPicker.Value;
            }
        }

        private Lazy<IUiBindableControl> d29KPicker;

        public IUiBindableControl D29KPicker
        {
            get
            {
                return d29KPicker.Value;
            }
        }

        private Lazy<IUiControl> d29SarButton;

        public IUiControl D29SarButton
        {
            get
            {
                return d29SarButton.Value;
            }
        }

        private Lazy<IUiBindableControl> d30Picker;

        public IUiBindableControl D30Picker
        {
            get
            {
                return d30Picker.Value;
            }
        }

        private Lazy<IUiControl> d30SarButton;

        public IUiControl D30SarButton
        {
            get
            {
                return d30SarButton.Value;
            }
        }

        private Lazy<IUiControl> agreedlocationCheckBox;

        public IUiControl AgreedLocationCheckBox
        {
            get
            {
                return agreedlocationCheckBox.Value;
            }
        }

        private Lazy<IUiBindableControl> d30SPicker;

        public IUiBindableControl D30SPicker
        {
            get
            {
                return d30SPicker.Value;
            }
        }

        /// <summary>
        /// Holds the declarant group bound to header D14, together with its picker, title and
        /// declarant type inputs.
        /// </summary>
        private Lazy<DeclarantInputControls> declarantControls;

        public DeclarantInputControls DeclarantControls
        {
            get
            {
                return declarantControls.Value;
            }
        }

        /// <summary>
        /// Three fields for the expected arrival: a combined date-time box, plus a separate date
        /// box and a separate time text box.
        /// </summary>
        private Lazy<IUiBindableControl> atv1FullDateTextBox;

        private Lazy<IUiBindableControl> atv1DatTextBox;

        private Lazy<IUiBindableControl> atv1TimTextBox;
        public IUiBindableControl Atv1DatTextBox
        {
            get
            {
                return atv1DatTextBox.Value;
            }
        }
        public IUiBindableControl Atv1FullDateTextBox
        {
            get
            {
                return atv1FullDateTextBox.Value;
            }
        }
        public IUiBindableControl Atv1TimTextBox
        {
            get
            {
                return atv1TimTextBox.Value;
            }
        }
        private Lazy<IUiBindableControl> d511KPicker;

        public IUiBindableControl D511KPicker
        {
            get
            {
                return d511KPicker.Value;
            }
        }

        private Lazy<IUiBindableControl> d512KPicker;

        public IUiBindableControl D512KPicker
        {
            get
            {
                return d512KPicker.Value;
            }
        }

        private Lazy<IUiBindableControl> d513KPicker;

        public IUiBindableControl D513KPicker
        {
            get
            {
                return d513KPicker.Value;
            }
        }

        private Lazy<IUiBindableControl> d514KPicker;

        public IUiBindableControl D514KPicker
        {
            get
            {
                return d514KPicker.Value;
            }
        }

        private Lazy<IUiBindableControl> tranzSalTextBox;

        public IUiBindableControl TranzSalTextBox
        {
            get
            {
                return tranzSalTextBox.Value;
            }
        }

        private Lazy<IUiControl> l2Button;

        public IUiControl L2Button
        {
            get
            {
                return l2Button.Value;
            }
        }

        private Lazy<IUiControl> l8Button;

        public IUiControl L8Button
        {
            get
            {
                return l8Button.Value;
            }
        }

        /// <summary>
        /// Holds the company input group for header D02. The L2 button copies this party into the
        /// declarant.
        /// </summary>
        private Lazy<CompanyInputControls<BDDocument>> senderControls;

        public CompanyInputControls<BDDocument> SenderControls
        {
            get
            {
                return senderControls.Value;
            }
        }

        /// <summary>
        /// Holds the company input group for header D08. The L8 button copies this party into the
        /// declarant.
        /// </summary>
        private Lazy<CompanyInputControls<BDDocument>> receiverControls;

        public CompanyInputControls<BDDocument> ReceiverControls
        {
            get
            {
                return receiverControls.Value;
            }
        }

        private Lazy<IUiControl> bdRinkinioTipasButton;
        private Lazy<IUiControl> bdDescriptionTextBox;

        public IUiControl BdDescriptionTextBox
        {
            get
            {
                return bdDescriptionTextBox.Value;
            }
        }
        public IUiControl BdRinkinioTipasButton
        {
            get
            {
                return bdRinkinioTipasButton.Value;
            }
        }
        private Lazy<IUiBindableControl> registerCheckBox;

        public IUiBindableControl RegisterCheckBox
        {
            get
            {
                return registerCheckBox.Value;
            }
        }

        private Lazy<IUiControl> trnDokNrTextBox;

        public IUiControl TrnDokNrTextBox
        {
            get
            {
                return trnDokNrTextBox.Value;
            }
        }

        /// <summary>
        /// Constructs the controls to be placed on the UI
        /// </summary>
        protected override void InitializeControls()
        {
            // The base initialisation runs before any Lazy field here is assigned.
            base.InitializeControls();

            bdRinkinioTipasButton = new Lazy<IUiControl>(() =>
            {
                // The caption is the localised label plus an ellipsis, and a click asks the data
                // source to change the BD type. TabStop is false, so keyboard tabbing skips the
                // button.
                IUiControl button = base.GetButton(Lang.GetString("BdRinkinioTipas") + "...",() => this.dataSource.ChangeBdType());
                button.TabStop = false;
                return button;
            });
            this.bdDescriptionTextBox = new Lazy<IUiControl>(() =>
            {
                // Text is assigned once, from the header description, when the box is built. It is
                // not set up through one of the document binding helpers used elsewhere in this
                // class.
                IUiBindableControl textBox = Factory.UserInterface.TextBoxes.TitleTextBox;
                textBox.Text = (string)this.dataSource.Header.Description;
                textBox.ForeColor = Color.Teal;
                textBox.Font = new Font(textBox.Font.FontFamily, 10, FontStyle.Bold);
                // An alpha of 0 makes the white background fully transparent.
                textBox.BackColor = Color.FromArgb(0, Color.White);
                return textBox;
            });

            registerCheckBox = new Lazy<IUiBindableControl>(() =>
            {
                // The local variable shadows the Lazy field of the same name. It is the checkbox
                // bound to Header.IsUsedIE07.
                IUiBindableControl registerCheckBox = this.GetDocumentCheckBox(this.dataSource.Header.IsUsedIE07);
                registerCheckBox.Caption = Lang.GetString("ApskaitosRegistras");

                // The handler is attached only when the checkbox is first created. After that,
                // every IsUsedIE07 change, before validation, queues a form reload on the thread
                // pool, so the handler returns without waiting for the reload.
                this.dataSource.Header.IsUsedIE07.ValueChangedBeforeValidation += delegate
                {
                    System.Threading.Tasks.Task.Run(() => this.dataSource.ReloadForm());
                };

                return registerCheckBox;
            });


            // Picking a company or editing its title refreshes the whole main controller. When the
            // sender's country picker loses focus, CountrySenderChanged runs. If the group has no
            // country picker, no focus handler is attached.
            this.senderControls = new Lazy<CompanyInputControls<BDDocument>>(() =>
            {
                CompanyInputControls<BDDocument> sC = new CompanyInputControls<BDDocument>(this.dataSource.Header.D02, this);
                sC.CompanyPicked += (object sender, EventArgs e) => this.MainController.UpdateScreenElements();
                sC.Title1TextBox.ValueChangedEvent += (object sender) => MainController.UpdateScreenElements();
                if(sC.CountryPicker != null) sC.CountryPicker.Leave += (object sender, EventArgs e) => CountrySenderChanged(sender);
                return sC;
            });

            // Same wiring as the sender group, but bound to D08, with CountryReceiverChanged on
            // country picker focus loss.
            this.receiverControls = new Lazy<CompanyInputControls<BDDocument>>(() =>
            {
                CompanyInputControls<BDDocument> rC = new CompanyInputControls<BDDocument>(this.dataSource.Header.D08, this);
                rC.CompanyPicked += (object sender, EventArgs e) => this.MainController.UpdateScreenElements();
                rC.Title1TextBox.ValueChangedEvent += (object sender) => MainController.UpdateScreenElements();
                if (rC.CountryPicker != null) rC.CountryPicker.Leave += (object sender, EventArgs e) => CountryReceiverChanged(sender);

                return rC;
            });

            this.trnDokNrTextBox = new Lazy<IUiControl>(() => this.GetDocumentTextBox(dataSource.Header.TrnDokNr, 0, 285));

            // The header is captured once here. Lambdas that use header keep this instance, while
            // lambdas that read this.dataSource.Header fetch the header again at the moment the
            // control is built.
            BDHeader header = this.dataSource.Header;

            this.declarantControls = new Lazy<DeclarantInputControls>(() =>
            {
                // Picking a declarant, editing its title or changing its declarant type refreshes
                // the main controller. Closing its list raises the document state change for this
                // controller.
                DeclarantInputControls dC = new DeclarantInputControls(header.D14, this);
                dC.CompanyPicked += (object sender, EventArgs e) => this.MainController.UpdateScreenElements();
                dC.Title1TextBox.ValueChangedEvent += (object sender) => MainController.UpdateScreenElements();
                dC.DeclarantTypeTextBox.ValueChangedEvent +=
                    (object sender) => MainController.UpdateScreenElements();
                dC.ListClosedEvent +=
                    (object sender, EventArgs e) => this.OnDocumentStateChanged(this);

                return dC;
            });

            // Builds a combined checkbox and list button for D18 that opens the L18 list editor.
            // The action callback resets D18Sar to false whenever the D18 list is empty when it
            // runs. For example, if the list has 0 entries, D18Sar becomes false.
            this.d18SarButton = new Lazy<IUiControl>(() => ListCheckBoxAndButtonUserControl<BDHeader>.GetPreparedControl(Factory, () => header.D18.D18Sar, () => this.dataSource.Header.D18.D18List,
                            Lang.GetString("L18List"), (document) => new D18UiModelListDescriptor(document, this.dataSource.Header.D18.D18List), this, isTooltipVisible: true,
                            action: () =>
                            {
                                if (this.dataSource.Header.D18.D18List.Count == 0)
                                    this.dataSource.Header.D18.D18Sar.Value = false;
                            }
            ));


            this.d18TTextBox = new Lazy<IUiBindableControl>(() => this.GetDocumentTextBox(header.D18.D18T));

            this.d18SPicker = new Lazy<IUiBindableControl>(() => this.GetDocumentPicker(header.D18.D18S));

            this.d19TextBox = new Lazy<IUiBindableControl>(() => this.GetDocumentTextBox(header.D19));

            // Same construction for D21: if the list is empty when the action runs, D21Sar is
            // reset to false.
            this.d21SarButton = new Lazy<IUiControl>(() => ListCheckBoxAndButtonUserControl<BDHeader>.GetPreparedControl(Factory, () => header.D21.D21Sar, () => this.dataSource.Header.D21.D21List,
                            Lang.GetString("L21List"), (document) => new D21UiModelListDescriptor(document, this.dataSource.Header.D21.D21List), this, isTooltipVisible: true,
                            action: () =>
                            {
                                if (this.dataSource.Header.D21.D21List.Count == 0)
                                    this.dataSource.Header.D21.D21Sar.Value = false;
                            }
            ));
            // Besides this lazy text box, a handler attached below rebinds D21TTextBox whenever
            // D21Sar changes. Reading that property at that point builds the text box if it does
            // not exist yet.
            this.d21TTextBox = new Lazy<IUiBindableControl>(() => this.GetDocumentTextBox(header.D21.D21T));

            ((DocumentItemBase<string>)header.D30.D30).ValueChanged += delegate
            {
                ((DocumentItemBase<string>)header.D30.D30).IsChanged = true;
                ((DocumentItemBase<string>)header.D30.D30S).IsChanged = false;
                // Editing D30 marks D30 as changed and D30S as unchanged.
                // UpdateScreenElementsFor13Controller then knows that D30 was edited last and
                // clears D30S.
                UpdateScreenElements();
            };

            ((DocumentItemBase<string>)header.D30.D30S).ValueChanged += delegate
            {
                ((DocumentItemBase<string>)header.D30.D30S).IsChanged = true;
                ((DocumentItemBase<string>)header.D30.D30).IsChanged = false;
                // This mirrors the D30 handler: the last edit was in D30S, so a refresh clears D30
                // instead.
                UpdateScreenElements();
            };

            ((DocumentItemBase<bool>)header.D21.D21Sar).ValueChanged += (sender, e) => D21TTextBox.UpdateBinding();

            this.d21SPicker = new Lazy<IUiBindableControl>(() => this.GetDocumentPicker(header.D21.D21S));

            // Builds a flat button showing only the pointer image, made white-transparent, which
            // triggers the L18/L21 copy.
            this.dL18L21Button = new Lazy<IUiControl>(() =>
            {
                Bitmap img = BitmapResources.pointer1;
                Size size = img.Size;
                IUiControl button = this.GetUiControl(() => Factory.UserInterface.Buttons.FlatButton, size);
                button.AutoSize = false;

                // MakeTransparent turns every white pixel of the bitmap transparent before it
                // becomes the button background.
                img.MakeTransparent(Color.White);
                button.BackgroundImage = img;
                button.UiPadding = new UiPadding(0);

                button.Click += delegate 
                { 
                    this.CallD18FromD21Copy();
                };

                // The padding was just set to 0, so the size normally equals the image size. For
                // example, a 16x16 image gives a 16x16 button. Setting the minimum, maximum and
                // current size to the same value keeps layout from resizing it.
                size = new Size(size.Width + button.UiPadding.Left + button.UiPadding.Right, size.Height + button.UiPadding.Top + button.UiPadding.Bottom);
                button.MaximumSize = size;
                button.MinimumSize = size;
                button.Size = size;

                return button;
            });

            this.d25SPicker = new Lazy<IUiBindableControl>(() => this.GetDocumentPicker(header.D25));

            this.d26SPicker = new Lazy<IUiBindableControl>(() => this.GetDocumentPicker(header.D26));

            this.d27VPicker = new Lazy<IUiBindableControl>(() => this.GetDocumentPicker(header.D27.D27V));

            // Unlike D18 and D21, no action is passed here, so an empty D29 list does not reset
            // D29Sar.
            this.d29SarButton = new Lazy<IUiControl>(() => ListCheckBoxAndButtonUserControl<BDHeader>.GetPreparedControl(Factory, () => this.dataSource.Header.D29.D29Sar, () => this.dataSource.Header.D29.D29List,
                            Lang.GetString("L29List"), (document) => new D29UiModelListDescriptor(document, this.dataSource.Header.D29.D29List), this, isTooltipVisible: true));
            this.d29KPicker = new Lazy<IUiBindableControl>(() => this.GetDocumentPicker(header.D29.D29K));

            // The D30 list is captured once. Both the list getter and the list descriptor use this
            // instance, even if Header.D30.D30List is replaced later.
            DocumentCollection<AuthorizedLocationOfGoods> d30List = this.dataSource.Header.D30.D30List;
            this.d30SarButton = new Lazy<IUiControl>(() => ListCheckBoxAndButtonUserControl<BDHeader>.GetPreparedControl(Factory, () => this.dataSource.Header.D30.D30Sar, () => d30List,
                            Lang.GetString("L30List"), (document) => new D30UiModelListDescriptor(document, d30List),
                            this, isTooltipVisible: true));

            // The checkbox is bound to D30.IsAgreedLocation, has a transparent background and is
            // left out of the tab order.
            this.agreedlocationCheckBox = new Lazy<IUiControl>(() =>
            {
                IUiBindableControl button = this.GetDocumentResizableCheckBox(header.D30.IsAgreedLocation, 8, 0);
                button.Text = Lang.GetString("Suder");
                button.BackColor = Color.Transparent;
                button.TabStop = false;
                return button;
            });
            // The returned value is the result of the IUiPickerControl cast. If GetDocumentPicker
            // returns a control that does not implement that interface, D30Picker is null and the
            // descriptor setup is skipped.
            this.d30Picker = new Lazy<IUiBindableControl>(() =>
            {
                IUiPickerControl picker =
                    this.GetDocumentPicker(header.D30.D30) as IUiPickerControl;

                if (picker != null)
                {
                    ClassificationUiModelPickerDescriptor clad = picker.Model as ClassificationUiModelPickerDescriptor;

                    // The classification picker gets an edit descriptor for its records and is
                    // allowed to create new records from the picker.
                    clad.EditDescriptorGetter = args => new PrbuvvtEditUiModelDescriptor(args);

                    clad.CanCreateNewRecord = true;
                }
                return picker;
            });

            // Despite the field name, D30S is edited in an upper-case text box, not a picker.
            this.d30SPicker = new Lazy<IUiBindableControl>(() => this.GetDocumentUpperCaseTextBox(header.D30.D30S));

            this.atv1FullDateTextBox = new Lazy<IUiBindableControl>(() =>
            {
                // The editable check is passed as a delegate, so the box can query
                // ExpectedFullDateOfArrival.IsEditable again instead of using a fixed value.
                return GetDocumentDateTimeBox(dataSource.Header.ExpectedFullDateOfArrival, 10, 80, () => dataSource.Header.ExpectedFullDateOfArrival.IsEditable);
            });
            this.atv1DatTextBox = new Lazy<IUiBindableControl>(() =>
            {
                return GetDocumentDateBox(dataSource.Header.ExpectedDateOfArrival);
            });
            this.atv1TimTextBox = new Lazy<IUiBindableControl>(() =>
            {
                return GetDocumentTextBox(dataSource.Header.ExpectedTimeOfArrival);
            });
            // The four D51 pickers are each bound to the code item of their own D51 subsection.
            this.d511KPicker = new Lazy<IUiBindableControl>(() => this.GetDocumentPicker(dataSource.Header.D51.D511.D511K));

            this.d512KPicker = new Lazy<IUiBindableControl>(() => this.GetDocumentPicker(dataSource.Header.D51.D512.D512K));

            this.d513KPicker = new Lazy<IUiBindableControl>(() => this.GetDocumentPicker(dataSource.Header.D51.D513.D513K));

            this.d514KPicker = new Lazy<IUiBindableControl>(() => this.GetDocumentPicker(dataSource.Header.D51.D514.D514K));


            this.tranzSalTextBox = new Lazy<IUiBindableControl>(() => this.GetDocumentTextBox(this.dataSource.Header.NctsMdasData.Tranz_Sal));
            // Fills the declarant D14 from the sender D02 and then raises the document state
            // change, so the screen reflects the copied data.
            this.l2Button = new Lazy<IUiControl>(() =>
                this.GetDocumentButton(Lang.GetString("FromL2"),
                    () =>
                    {
                        this.dataSource.Bd.Header.D14.Fill(this.dataSource.Bd.Header.D02);
                        OnDocumentStateChanged(this);
                    }
              )
            );

            // Fills the declarant D14 from the receiver D08 and then raises the document state
            // change.
            this.l8Button = new Lazy<IUiControl>(() =>
                this.GetDocumentButton(Lang.GetString("From8"),
                    () =>
                    {
                        this.dataSource.Bd.Header.D14.Fill(this.dataSource.Bd.Header.D08);
                        OnDocumentStateChanged(this);
                    }
              )
            );

        }

        /// <summary>
        /// Calls when sender country changes value.
        /// </summary>
        private void CountrySenderChanged(object sender)
        {
            // The main controller is refreshed first, and then CountryCodeEdit is called on the
            // sender D02.
            this.MainController.UpdateScreenElements();
            this.dataSource.Header.D02.CountryCodeEdit();
        }

        /// <summary>
        /// Calls when receiver country changes value.
        /// </summary>
        private void CountryReceiverChanged(object sender)
        {
            // Same order as for the sender, applied to the receiver D08.
            this.MainController.UpdateScreenElements();
            this.dataSource.Header.D08.CountryCodeEdit();
        }

        private void EnableRegisterField()
        {
        }

        /// <summary>
        /// Constructs an empty controller.
        /// </summary>
        public Bnd11UiModelController()
        {
        }

        /// <summary>
        /// Constructs the controller with the required parameters.
        /// </summary>
        /// <param name="parent">Processing document controller</param>
        /// <param name="factory">Factory for constructing the controller's widgets</param>
        /// <param name="dataSource">Data for the control</param>
        public Bnd11UiModelController(BdDocumentUiModelController parent, Factory factory,
            Klevas.Core.Orm.IOrmDataRow dataSource) : base(parent, factory, dataSource)
        {
        }

        /// <summary>
        /// This method needs to update the document element default, values, 
        /// accessibility and other control parameters that depend on
        /// other fields value.
        /// Should be called whan any document field is changed.
        /// </summary>
        public override void UpdateScreenElements()
        {
            // Reading SenderControls and ReceiverControls here builds those lazy groups if they do
            // not exist yet, and refreshes them after the base refresh.
            base.UpdateScreenElements();

            this.SenderControls.UpdateScreenElements();
            this.ReceiverControls.UpdateScreenElements();

            UpdateScreenElementsFor13Controller();
        }

        /// <summary>
        /// Reading each property below builds its lazy control if needed, so every refresh creates
        /// all the controls this method touches.
        /// </summary>
        private void UpdateScreenElementsFor13Controller()
        {
            this.DeclarantControls.UpdateScreenElements();

            // The D30 and D29 list buttons are visible only when Ds4 is FullData.
            if(D30SarButton != null)
                this.D30SarButton.Visible = this.dataSource.Header.Ds4 == DocumentSegmentType.FullData;
            if (D29SarButton != null)
                this.D29SarButton.Visible = this.dataSource.Header.Ds4 == DocumentSegmentType.FullData;

            // D30 and D30S hold the same information in two forms, so only one may have a value.
            // Whichever is flagged as changed and is non-empty wins, and the other is set to an
            // empty string. For example, choosing a D30 value clears D30S on the next refresh.
            if (((DocumentItemBase<string>)this.dataSource.Header.D30.D30).IsChanged &&
                !string.IsNullOrEmpty(this.dataSource.Header.D30.D30))
            {
                this.dataSource.Header.D30.D30S.Value = "";
            }
            else if (((DocumentItemBase<string>)this.dataSource.Header.D30.D30S).IsChanged &&
                     !string.IsNullOrEmpty(this.dataSource.Header.D30.D30S))
            {
                ((DocumentItemBase<string>)this.dataSource.Header.D30.D30).Value = "";
            }

            // The L2 and L8 fill buttons are enabled only when D14T is exactly "1" and the
            // document can be saved. For example, D14T "2" or a read-only document disables both
            // buttons.
            if (((DocumentItemBase<string>)this.dataSource.Header.D14.D14T).Value != "1" || !this.dataSource.CanSave)
            {
                this.L2Button.Enabled = false;
                this.L8Button.Enabled = false;
            }
            else
            {
                this.L2Button.Enabled = true;
                this.L8Button.Enabled = true;
            }
            // The D21 list button is disabled only when both the BD kind and the document kind are
            // Transit. Any other combination enables it.
            if (this.dataSource.BdKind == CustomsDocumentKind.Transit && this.dataSource.DocumentKind == MuitineDocumentType.Transit)
                this.D21SarButton.Enabled = false;
            else
                this.D21SarButton.Enabled = true;

            // The copy button is shown only when the document can be saved and both D18 and D21
            // are editable.
            if (this.dataSource.CanSave && this.dataSource.Header.D21.IsEditable && this.dataSource.Header.D18.IsEditable)
            {
                DL18L21Button.Visible = true;
            }
            else
            {
                DL18L21Button.Visible = false;
            }

            // This runs on every refresh and raises the agreed-location checkbox to the top of the
            // z-order among its sibling controls.
            AgreedLocationCheckBox.BringToFront();
        }
        /// <summary>
        /// Called when L18 button pressed.
        /// Copies L21(type/place of presentation at customs) value to L18.
        /// </summary>
        private void CallL18FrL21Copy()
        {
            // Casting a document item to string reads its current value, so this copies D21's type
            // and place into D18.
            this.dataSource.Header.D18.D18T.Value = (string)this.dataSource.Header.D21.D21T;
            this.dataSource.Header.D18.D18S.Value = (string)this.dataSource.Header.D21.D21S;
        }

        /// <summary>
        /// Called when L21 button pressed.
        /// Copies L18(type/place of presentation at customs) value to L21.
        /// </summary>
        private void CallL21FrL18Copy()
        {
            // The reverse copy: D18's type and place are written into D21.
            this.dataSource.Header.D21.D21T.Value = (string)this.dataSource.Header.D18.D18T;
            this.dataSource.Header.D21.D21S.Value = (string)this.dataSource.Header.D18.D18S;
        }

        /// <summary>
        /// Function is called when the L18/L21 copy button is pressed.
        /// Refuses to copy when either field uses a list.
        /// If both fields have a value, asks the user which one should be copied;
        /// otherwise copies the filled field into the other one.
        /// </summary>
        private void CallD18FromD21Copy()
        {
            // If either side is in list mode, nothing is copied and no state change is raised;
            // only a warning is shown.
            if ((bool)this.dataSource.Header.D18.D18Sar || (bool)this.dataSource.Header.D21.D21Sar)
            {
                UiWarnBox.Show(Lang.GetString("KopijavimasL18L21NeturiSar"), Lang.GetString("Grizti"), Klevas.LangSys.GetString("MSG_DEMESIO"));
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(this.dataSource.Header.D18.D18T) &&
                    !string.IsNullOrWhiteSpace(this.dataSource.Header.D21.D21T))
                {
                    // The dialog result picks the direction: 1 copies D18 into D21 and 2 copies
                    // D21 into D18. Any other result copies nothing, but the state change below is
                    // still raised.
                    int callResult = UiWarnBox.Show(Lang.GetString("PasirinkiteIs18Is21"),
                    Lang.GetString("L18L21Atsisakyti"), Klevas.LangSys.GetString("MSG_DEMESIO"));
                    if (callResult == 1)
                    {
                        CallL21FrL18Copy();
                    }

                    if (callResult == 2)
                    {
                        CallL18FrL21Copy();
                    }
                }
                else
                {
                    // Only the type fields are checked. If D18T has a value, it goes to D21.
                    // Otherwise D21 is copied into D18, even when D21T is blank too, in which case
                    // D18 receives D21's blank type and its place.
                    if (!string.IsNullOrWhiteSpace(this.dataSource.Header.D18.D18T))
                    {
                        CallL21FrL18Copy();
                    }
                    else
                    {
                        CallL18FrL21Copy();
                    }
                }
                // Raised after every path that was not refused, including when the dialog copied
                // nothing.
                OnDocumentStateChanged(this);
            }
        }

    }
}
