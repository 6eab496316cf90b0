/*
 * Builds and hands out the editing controls for one warehouse goods line (an MsDetail row) on top
 * of the MuitineUiModelController base. InitializeControls sets up most controls as Lazy factories
 * that bind to fields of the row or of its head document. It then branches into extra setup that
 * runs only for release lines or only for storage lines. The totals, owner and exporter groups are
 * built at once, because event handlers must be attached to them immediately. Commodity code
 * lookups, duty calculation and company pickers open dialogs, then call UpdateScreenElements to
 * refresh the bound controls and their edit states.
 */
using System;
using System.Data;
using System.Drawing;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Basic.UserDB;
using Fendezo.Muitine.Basic.UserDB.Organizacijos;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Warehouse;

namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// T must be an MsDetail with a parameterless constructor. The base keeps the row in
    /// dataSource, which members below read through MsDetail members and cast to MsStorageDetail,
    /// MsReleaseDetail or WarehouseTable where a kind-specific field is needed.
    /// </summary>
    public class MsDetailUiModelController<T> : MuitineUiModelController<T> where T : MsDetail, new()
    {
        public MsDetailUiModelController() { }
        /// <summary>
        /// After the base constructor has run, a row that is an OrmEntityRow gets its document
        /// items prepared for editing. Any other IOrmDataRow is left untouched, because the call is
        /// null-conditional.
        /// </summary>
        public MsDetailUiModelController(Factory factory, IOrmDataRow dataSource)
            : base(factory, dataSource)
        {
            (dataSource as OrmEntityRow)?.PrepareIDocumentItemsForEdit();
        }
        /// <summary>
        /// Each control sits behind a Lazy, so it is built on first access to its property. These
        /// Lazy fields are assigned in InitializeControls, so reading one of these properties
        /// before that call throws a NullReferenceException.
        /// </summary>
        private Lazy<IUiBindableControl> sequenceNumberTextBox;
        public IUiBindableControl SequenceNumberTextBox
        {
            get
            {
                return sequenceNumberTextBox.Value;
            }
        }
        private Lazy<IUiBindableControl> sequenceNumberEditBox;
        public IUiBindableControl SequenceNumberEditBox
        {
            get
            {
                return sequenceNumberEditBox.Value;
            }
        }
        private Lazy<IUiBindableControl> descriptionTextBox;
        public IUiBindableControl DescriptionTextBox
        {
            get
            {
                return descriptionTextBox.Value;
            }
        }
        private Lazy<IUiBindableControl> additionalProcedureTextBox;
        public IUiBindableControl AdditionalProcedureTextBox
        {
            get
            {
                return additionalProcedureTextBox.Value;
            }
        }
        private Lazy<IUiBindableControl> countryOfOriginTextBox;
        public IUiBindableControl CountryOfOriginTextBox
        {
            get
            {
                return countryOfOriginTextBox.Value;
            }
        }
        private Lazy<IUiBindableControl> countryOfExportPicker;
        public IUiBindableControl CountryOfExportPicker
        {
            get
            {
                return countryOfExportPicker.Value;
            }
        }
        private Lazy<IUiBindableControl> countryOfDestinationPicker;
        public IUiBindableControl CountryOfDestinationPicker
        {
            get
            {
                return countryOfDestinationPicker.Value;
            }
        }
        private Lazy<IUiBindableControl> preferencePicker;
        public IUiBindableControl PreferencePicker
        {
            get
            {
                return preferencePicker.Value;
            }
        }
        private Lazy<IUiBindableControl> additionalGoodsCodeTextBox;
        public IUiBindableControl AdditionalGoodsCodeTextBox
        {
            get
            {
                return additionalGoodsCodeTextBox.Value;
            }
        }
        private Lazy<IUiBindableControl> nationalAdditionalCodePicker;
        public IUiBindableControl NationalAdditionalCodePicker
        {
            get
            {
                return nationalAdditionalCodePicker.Value;
            }
        }
        private Lazy<IUiBindableControl> isEuGoodCheckBox;
        public IUiBindableControl IsEuGoodCheckBox
        {
            get
            {
                return isEuGoodCheckBox.Value;
            }
        }
        private Lazy<IUiBindableControl> declarationCodePicker;
        public IUiBindableControl DeclarationCodePicker
        {
            get
            {
                return declarationCodePicker.Value;
            }
        }
        private Lazy<IUiBindableControl> declarationMrnTextBox;
        public IUiBindableControl DeclarationMrnTextBox
        {
            get
            {
                return declarationMrnTextBox.Value;
            }
        }
        private Lazy<IUiBindableControl> declarationDateBox;
        public IUiBindableControl DeclarationDateBox
        {
            get
            {
                return declarationDateBox.Value;
            }
        }
        private Lazy<ICompanyInputControls> ownerControls;
        public ICompanyInputControls OwnerControls
        {
            get
            {
                return ownerControls.Value;
            }
        }
        private Lazy<IUiBindableControl> commodityCodeTextBox;
        public IUiBindableControl CommodityCodeTextBox
        {
            get
            {
                return commodityCodeTextBox.Value;
            }
        }
        private Lazy<IUiControl> codeLink;
        public IUiControl CodeLink
        {
            get
            {
                return codeLink.Value;
            }
        }
        private Lazy<IUiControl> commodityCaptionBox;
        public IUiControl CommodityCaptionBox
        {
            get
            {
                return commodityCaptionBox.Value;
            }
        }
        private Lazy<IUiControl> additionalProcedurePicker;
        public IUiControl AdditionalProcedurePicker
        {
            get
            {
                return additionalProcedurePicker.Value;
            }
        }
        private Lazy<IUiBindableControl> additionalInfoTextBox;
        public IUiBindableControl AdditionalInfoTextBox
        {
            get
            {
                return additionalInfoTextBox.Value;
            }
        }
        private Lazy<IUiBindableControl> storagePlaceTextBox;
        public IUiBindableControl StoragePlaceTextBox
        {
            get
            {
                return storagePlaceTextBox.Value;
            }
        }
        private Lazy<IUiBindableControl> transportDocumentTypePicker;
        public IUiBindableControl TransportDocumentTypePicker
        {
            get
            {
                return transportDocumentTypePicker.Value;
            }
        }
        private Lazy<IUiBindableControl> transportDocumentReferenceTextBox;
        public IUiBindableControl TransportDocumentReferenceTextBox
        {
            get
            {
                return transportDocumentReferenceTextBox.Value;
            }
        }
        private Lazy<ICompanyInputControls> exporterControls;
        public ICompanyInputControls ExporterControls
        {
            get
            {
                return exporterControls.Value;
            }
        }
        private Lazy<IUiBindableControl> controlRemarksTextBox;
        public IUiBindableControl ControlRemarksTextBox
        {
            get
            {
                return controlRemarksTextBox.Value;
            }
        }
        private Lazy<IUiControl> taxesCalculateButton;
        public IUiControl TaxesCalculateButton
        {
            get
            {
                return taxesCalculateButton.Value;
            }
        }
        /// <summary>
        /// Assigned only for release lines in InitializeOnlyReleaseDetailsControls, so the
        /// null-conditional getter returns null for any other line.
        /// </summary>
        private Lazy<IUiBindableControl> changesTextBox;
        public IUiBindableControl ChangesTextBox
        {
            get
            {
                return changesTextBox?.Value;
            }
        }
        private Lazy<IStatisticsOfDetailControls> totalControls;
        public IStatisticsOfDetailControls TotalControls
        {
            get
            {
                return totalControls.Value;
            }
        }
        /// <summary>
        /// Balance and reserved groups are assigned only for storage lines, so these
        /// null-conditional getters return null for other lines.
        /// </summary>
        private Lazy<IStatisticsOfDetailControls> balanceControls;
        public IStatisticsOfDetailControls BalanceControls
        {
            get
            {
                return balanceControls?.Value;
            }
        }
        private Lazy<IStatisticsOfDetailControls> reservedControls;
        public IStatisticsOfDetailControls ReservedControls
        {
            get
            {
                return reservedControls?.Value;
            }
        }
        private Lazy<IUiBindableControl> storageTermDatePicker;
        public IUiBindableControl StorageTermDatePicker
        {
            get
            {
                return storageTermDatePicker.Value;
            }
        }
        /// <summary>
        /// Created only for release lines. It is bound to a module-wide setting rather than to the
        /// row.
        /// </summary>
        private Lazy<IUiControl> recalculateByAdditionalUnitsCheckBox;
        public IUiControl RecalculateByAdditionalMeasUnitsCheckBox
        {
            get
            {
                return recalculateByAdditionalUnitsCheckBox.Value;
            }
        }
        private Lazy<UiModelControl> balanceAmountTextBox;
        public UiModelControl BalanceAmountTextBox
        {
            get
            {
                return balanceAmountTextBox.Value;
            }
        }
        /// <summary>
        /// The head's declaration code, MRN and date bind through this property. It uses the parent
        /// reference when that is an MsHead, otherwise the row's own HeadDocument.
        /// </summary>
        private MsHead Head => dataSource.parentRef as MsHead ?? dataSource.HeadDocument;
        protected override void InitializeControls()
        {
            base.InitializeControls();

            // The handler rereads the total value box whenever the document state changes. It
            // touches TotalControls only when it fires, which is after totalControls has been
            // assigned below.
            DocumentStateChanged += (sender, e) => TotalControls.ValueTextBox.UpdateBinding();

            // The read-only view box and the editable box both bind SequenceNumber, so a form can
            // show either one.
            sequenceNumberTextBox = new Lazy<IUiBindableControl>(() => GetDocumentViewTextBox(dataSource.SequenceNumber, 0, 30, false));
            sequenceNumberEditBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.SequenceNumber, 0, 30));
            commodityCodeTextBox = new Lazy<IUiBindableControl>(() =>
            {
                // The input mask depends on the SVS module: with it active the code takes four
                // digit groups, otherwise three. Key presses go to KpnCodeKeyPressed, and any
                // value change refreshes the screen.
                var result = GetDocumentFormattedTextBox(dataSource.CommodityCode, MuitineApplication.Environment.SVSModule.IsActive ? "9999.99.99.99" : "9999.99.99", false, 0, 80);
                if(result != null)
                {
                    result.KeyUpped += KpnCodeKeyPressed;
                    result.ValueChangedEvent += (sender) => UpdateScreenElements();
                }
                return result;
            });
            // The link opens the classification picker with itself as the anchor. When _prb_flg
            // equals 1 it uses AnContent, otherwise TbContent, which is the same choice plain F3
            // makes in KpnCodeKeyPressed.
            codeLink = new Lazy<IUiControl>(() => GetClassificationLink(() => ShowKpnForm(this.CodeLink, MuitineApplication.Environment.CoreModule._prb_flg.Value == 1 ? KpnPickerType.AnContent : KpnPickerType.TbContent)));
            commodityCaptionBox = new Lazy<IUiControl>(() => GetDocumentCaption(Lang.GetString("KPN")));
            descriptionTextBox = new Lazy<IUiBindableControl>(() =>
            {
                // Enter moves focus to the next control instead of staying in the box, and
                // overflowing text shows no scroll bar.
                var result = GetDocumentEditBox(dataSource.Description, 0, 950, 42) as IUiBindableTextBox;
                result.SetNextFocusOnEnter = true;
                result.ShowScrollOnOverflow = false;
                return result;
            });
            // These three controls bind to the head document, not to the line, so edits here
            // change the head's fields.
            declarationCodePicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(Head.DeclarationCode));
            declarationMrnTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(Head.DeclarationMrn, 0, 150));
            declarationDateBox = new Lazy<IUiBindableControl>(() => GetDocumentDateBox(Head.DeclarationDate));
            additionalProcedureTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.AdditionalProcedure, 50, 0));
            // Country of origin can be edited only on storage lines. On other lines the picker
            // stays view-only.
            countryOfOriginTextBox = new Lazy<IUiBindableControl>(() => { var result = GetDocumentPicker(dataSource.CountryOfOrigin); result.IsEditMode = dataSource is MsStorageDetail; return result; });
            countryOfExportPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(dataSource.CountryOfExport));
            countryOfDestinationPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(dataSource.CountryOfDestination));
            preferencePicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(dataSource.Preference));
            additionalGoodsCodeTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.AdditionalGoodsCode, 0, 50));
            nationalAdditionalCodePicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(dataSource.NationalAdditionalCode));
            isEuGoodCheckBox = new Lazy<IUiBindableControl>(() => GetDocumentCheckBox(dataSource.IsEuGood));
            totalControls = new Lazy<IStatisticsOfDetailControls>(() => new MsDetailStatisticsOfDetailControls<T>(dataSource.Total, this));
            // The amount is read once, here, at initialization. Each later change of the amount
            // box passes this starting value to CheckAmount, which runs only for storage lines.
            // Example: a line opened with amount 100 and edited to 80 calls CheckAmount(100).
            var amount = dataSource.Total.Amount.Value;
            // Reading TotalControls here forces the totals group to be built now, so the handler
            // can be attached.
            TotalControls.AmountTextBox.ValueChangedEvent += (object sender) => (dataSource as MsStorageDetail)?.CheckAmount(amount);
            // The owner group binds the WarehouseTable's OwnerOfConsignment. The next line's
            // property access forces it into existence, so its after-picker handler and the row's
            // picker requests are wired before the form is shown.
            ownerControls = new Lazy<ICompanyInputControls>(() => new CompanyInputControls<T>((dataSource as WarehouseTable).OwnerOfConsignment, this));
            OwnerControls.AttachAfterCompanyPickerEvent();
            AttachCompanyPickers((dataSource as WarehouseTable).OwnerOfConsignment);
            additionalProcedurePicker = new Lazy<IUiControl>(() => GetDocumentPicker(dataSource.AdditionalProcedure));
            additionalInfoTextBox = new Lazy<IUiBindableControl>(() => { var result = GetDocumentEditBox(dataSource.AdditionalInfo, 0, 950, 42) as IUiBindableTextBox; result.ShowScrollOnOverflow = false; return result; });
            storagePlaceTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.StoragePlace, 0, 50));
            transportDocumentTypePicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(dataSource.TransportDocumentType));
            transportDocumentReferenceTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.TransportDocumentReference, 0, 80));
            exporterControls = new Lazy<ICompanyInputControls>(() => new CompanyInputControls<T>(dataSource.ExporterOfGoods, this));
            // Forcing the exporter group into existence here means the default database assignment
            // two lines down lands on the instance the form will use.
            ExporterControls.AttachAfterCompanyPickerEvent();
            AttachCompanyPickers(dataSource.ExporterOfGoods);
            ExporterControls.DefaultUserDb = "LT";
            controlRemarksTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.ControlRemarks, 0, 300));
            // Builds a fixed 25x25 button with the calculator icon and a shortcut key taken from
            // the warehouse module. Clicking it runs CalculateDuty, which does nothing for lines
            // that are not storage lines.
            taxesCalculateButton = new Lazy<IUiControl>(() => { var target = Factory.UserInterface.Buttons.Button; target.ToolTipText = Lang.GetString("CALCULATEDUTIES_BUTTON"); target.BackgroundImage = Icons.Calculator; target.Width = 16; target.Collation = BindCollation.Right; target.ShortcutKeyChar = MuitineApplication.Environment.WarehouseModule.PasToldKey; target.Click += (sender, args) => CalculateDuty(); target.Size = new Size(25, 25); target.MaximumSize = target.MinimumSize = new Size(25, 25); return target; });

            // Filling or clearing the exporter EORI number refreshes the screen, which toggles
            // whether the exporter title box can be edited (see UpdateScreenElements).
            ExporterControls.EoriNrTextBox.ValueChangedEvent += (sender) => UpdateScreenElements();

            // Each helper checks the row's runtime type and returns at once when the row is not of
            // its kind.
            InitializeOnlyReleaseDetailsControls();
            InitializeOnlyStorageDetailsControls();
        }

        private void InitializeOnlyReleaseDetailsControls()
        {
            MsReleaseDetail releaseDetail = dataSource as MsReleaseDetail;
            if(releaseDetail == null) return;
            changesTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(releaseDetail.Changes, 0, 950));
            recalculateByAdditionalUnitsCheckBox = new Lazy<IUiControl>(() =>
            {
                // The check box binds to the warehouse module's
                // RecalculateReleaseValuesByAddMeasUnits setting, not to the row, so its state is
                // the same on every release line.
                IUiBindableControl cb = Factory.UserInterface.CheckBoxes.CheckBox;
                cb.SetBinding(MuitineApplication.Environment.WarehouseModule.RecalculateReleaseValuesByAddMeasUnits, "Value");
                return cb;
            });
            balanceAmountTextBox = new Lazy<UiModelControl>(() => GetNumberTextBox(nameof(MsReleaseDetail.AmountLeftToReleaseInBuffer), 0, 90, true));
            // Any change of the line's total amount makes the remaining-to-release box reread
            // AmountLeftToReleaseInBuffer, so the balance follows amount edits without a manual
            // refresh. The first such change also forces the lazy box to be built.
            releaseDetail.Total.Amount.ValueChanged += (object sender, EventArgs e) => BalanceAmountTextBox.UpdateBinding();
        }
        private void InitializeOnlyStorageDetailsControls()
        {
            MsStorageDetail storageDetail = dataSource as MsStorageDetail;
            if(storageDetail == null) return;
            // The balance and reserved groups reuse the statistics controls for the storage line's
            // Balance and Reserved figures. They receive this controller cast to the
            // MsStorageDetail-typed base.
            balanceControls = new Lazy<IStatisticsOfDetailControls>(() => new MsDetailStatisticsOfDetailControls<MsStorageDetail>(storageDetail.Balance, this as MuitineUiModelController<MsStorageDetail>));
            reservedControls = new Lazy<IStatisticsOfDetailControls>(() => new MsDetailStatisticsOfDetailControls<MsStorageDetail>(storageDetail.Reserved, this as MuitineUiModelController<MsStorageDetail>));
            storageTermDatePicker = new Lazy<IUiBindableControl>(() => GetDocumentDateBox(storageDetail.StorageTermDateEnd));
            // When the storage line asks for an additional amount, a BdAdditionalAmountUiModelForm
            // is shown for the row carried by the event. A dialog result of 1 lets the operation
            // go on, and any other result cancels it.
            storageDetail.AmountFormCaller += (DataSourceEventArgs eventArgs) =>
            {
                if(UiSystem.ShowDialog(() =>
                {
                    var form = new BdAdditionalAmountUiModelForm();
                    form.Initialize(UiSystem.Instance.Factory, eventArgs.DataSource as OrmEntityRow);
                    return form.GetControl() as IUiForm;
                }) == 1)
                    eventArgs.Cancel = false;
                else
                    eventArgs.Cancel = true;
            };
        }
        /// <summary>
        /// Makes a fixed 16x16 image button, and attaches the click handler only when an action is
        /// given. White pixels of the passed bitmap are made transparent in place, so the caller's
        /// bitmap object is changed as well.
        /// </summary>
        private IUiControl GetButton(Bitmap bitmap, string tooltip, Action action)
        {
            IUiControl result = Factory.UserInterface.Buttons.Button;
            result.Size = new Size(16, 16);
            result.MinimumSize = new Size(16, 16);
            result.MaximumSize = new Size(16, 16);
            if(action != null) result.Click += (sender, e) => action();
            result.ToolTipText = tooltip;
            result.Image = bitmap;
            bitmap.MakeTransparent(System.Drawing.Color.White);
            return result;
        }
        /// <summary>
        /// Wires list-picker dialogs for one company block of the row, with validation always
        /// forced on. Each picker request gets a handler only when none is attached yet, so several
        /// controllers on the same row do not stack duplicate dialogs.
        /// </summary>
        private void AttachCompanyPickers(WarehouseCompany companyData)
        {
            companyData.AlwaysPerformValidation = true;
            if (companyData.HomeCompanyPickerRequestIsEmpty)
                companyData.HomeCompanyPickerRequest += (DataSourceEventArgs eventArgs) =>
                    UiSystem.ShowDialog(() =>
                    {
                        // Home companies are picked from the orgalie list with its edit
                        // descriptor. Foreign companies below use orgauzs the same way.
                        var form = new OrgaListPickerUiModeForm<orgalie>(
                            (IUiModelController args) => new OrgalieEditUiModelDescriptor(args));
                        form.Initialize(UiSystem.Instance.Factory, eventArgs);
                        return form.GetControl() as IUiForm;
                    });
            if (companyData.ForeignCompanyPickerRequestIsEmpty)
                companyData.ForeignCompanyPickerRequest += (DataSourceEventArgs eventArgs) =>
                    UiSystem.ShowDialog(() =>
                    {
                        var form = new OrgaListPickerUiModeForm<orgauzs>(
                            (IUiModelController args) => new OrgauzsEditUiModelDescriptor(args));
                        form.Initialize(UiSystem.Instance.Factory, eventArgs);
                        return form.GetControl() as IUiForm;
                    });
        }
        /// <summary>
        /// F3 opens the classification picker with the content type chosen by _prb_flg, and Ctrl+F3
        /// opens the other type. Example: with _prb_flg = 1, F3 gives AnContent and Ctrl+F3 gives
        /// TbContent. Other keys do nothing.
        /// </summary>
        private void KpnCodeKeyPressed(object sender, EventArgs e)
        {
            var arg = e as KeyPressedEventArgs;
            if (arg.KeyPressedChar == "F3" && !arg.Control) ShowKpnForm(sender, MuitineApplication.Environment.CoreModule._prb_flg.Value == 1 ? KpnPickerType.AnContent : KpnPickerType.TbContent);
            if (arg.KeyPressedChar == "F3" && arg.Control) ShowKpnForm(sender, MuitineApplication.Environment.CoreModule._prb_flg.Value == 1 ? KpnPickerType.TbContent : KpnPickerType.AnContent);
        }
        /// <summary>
        /// Opens the commodity code picker through the data layer, not directly. The field is
        /// flagged to show its form with the requested content type and an anchor area, and
        /// validation then does the rest.
        /// </summary>
        private void ShowKpnForm(object sender, KpnPickerType pickerType)
        {
            // Writing the binding first pushes the typed text into the field, so validation and
            // the picker start from what the user sees.
            CommodityCodeTextBox.WriteBinding();
            dataSource.CommodityCode.MustShowForm = true;
            dataSource.CommodityCode.PickerType = pickerType;
            // The anchor area is the sender's screen location and size. When the sender is not an
            // IUiControl, both fall back to zero, giving an empty rectangle at the origin.
            dataSource.CommodityCode.Area = new Rectangle((sender as IUiControl)?.ScreenRectangle.Location ?? new Point(), (sender as IUiControl)?.Size ?? new Size());
            dataSource.CommodityCode.Validate();
            // ChangedUnit runs after validation. The refresh that follows rereads the code,
            // description and unit boxes.
            dataSource.CommodityCode.ChangedUnit();
            
            UpdateScreenElements();
        }
        /// <summary>
        /// Calculates the taxes of this stored goods line with the warehouse's taxes runner, asking
        /// for the additional amount as the list's calculation does, then shows the new sums.
        /// </summary>
        private void CalculateDuty()
        {
            // Only storage lines get duties calculated here; other kinds return without doing
            // anything.
            var detail = dataSource as MsStorageDetail;
            if (detail == null)
                return;
            // The runner works on a one-element array holding just this line.
            var runner = new Runners.StorageDetailTaxesCalculator(MuitineApplication.Environment, new[] { detail }, true);
            runner.AmountFormCaller += (eventArgs) =>
            {
                // Any dialog result other than OK cancels the step that asked for the additional
                // amount.
                eventArgs.Cancel = UiSystem.ShowDialog(() =>
                {
                    var form = new BdAdditionalAmountUiModelForm();
                    form.Initialize(UiSystem.Instance.Factory, eventArgs.DataSource as OrmEntityRow);
                    return form.GetControl() as IUiForm;
                }) != UiDialogResult.OK;
            };
            runner.ShowExceptionRequest += (ex) => UiSystem.ShowException(ex);
            // The task form closes by itself after the run but stays open after an exception, so
            // the error can be read. UpdateScreenElements then shows the recalculated sums.
            UiSystem.RunDataTaskForm(new DataTaskEventArgs(Lang.GetString("CALCULATEDUTIES_BUTTON"), runner, true) { LeaveOpenAfterException = true, CloseAfterRun = true }, true);
            UpdateScreenElements();
        }

        /// <summary>
        /// After the base refresh, rereads the code, description and unit bindings, then sets the
        /// edit modes that depend on current values.
        /// </summary>
        public override void UpdateScreenElements()
        {
            base.UpdateScreenElements();
            CommodityCodeTextBox.UpdateBinding();
            DescriptionTextBox.UpdateBinding();
            TotalControls.UnitTextBox.UpdateBinding();
            MsHead head = (dataSource as MsDetail)?.HeadDocument;
            // The exporter's title can be typed only while the EORI number box is blank or
            // whitespace. Once an EORI is entered, the title box becomes read-only.
            ExporterControls.Title1TextBox.IsEditMode = string.IsNullOrWhiteSpace(ExporterControls.EoriNrTextBox.Text);
            // The unit box is locked whenever the head requires kilograms.
            TotalControls.UnitTextBox.IsEditMode = !head.UnitsMustBeKilograms;
        }
        /// <summary>
        /// Maps a data source name to its control. Only AMOUNT, in any letter case, is known and
        /// resolves to the total amount box; every other name yields null.
        /// </summary>
        protected override IUiModelControl GetControlByDataSource(string dataSource)
        {
            if (dataSource.Equals("AMOUNT", StringComparison.OrdinalIgnoreCase))
                return GetControl("AMOUNT", "", TotalControls.AmountTextBox, TotalControls.AmountTextBox);

            return null;
        }
    }
}
