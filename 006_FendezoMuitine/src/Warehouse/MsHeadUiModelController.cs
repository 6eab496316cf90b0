/*
 * Drives the header part of a warehouse customs document screen, with the bound document being an
 * MsHead such as MsStorageHead or MsReleaseHead. InitializeControls sets up each field control as
 * a Lazy factory bound to one property of the document, so most controls are built the first time
 * their public property is read. The owner controls, and the exporter controls for storage heads,
 * are built at once so their events can be attached. UpdateScreenElements is the shared refresh:
 * it syncs edit mode and decides whether the procedure, owner, reference and customs message time
 * fields are shown. It is re-run after EORI, declaration code and warehouse changes. Controls that
 * only apply to storage heads stay null for other head types.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Core;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.Customs.Messages;
using System;
using System.Text;
using Lsys = Fendezo.Klevas.LangSys;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using System.Drawing;
using System.Windows.Forms;
namespace Fendezo.Muitine.Warehouse
{
        public class MsHeadUiModelController<T> : MuitineUiModelController<T>, IMsHeadUiModelControllerBase
        where T : MsHead, new()
    {
        /// <summary>
        /// Each field holds a factory set in InitializeControls, so the control is created on first
        /// read of its property. documentsList, customsMessageTimeDateBox and exporterControls are
        /// assigned only for storage heads.
        /// </summary>
        private Lazy<IUiControl> referenceCaptionTextBox;
        private Lazy<IUiBindableControl> referenceTextBox;
        private Lazy<IUiControl> createdCaptionTextBox;
        private Lazy<IUiControl> customsMessageTimeCaptionTextBox;
        private Lazy<IUiControl> consignmentDateBox;
        private Lazy<IUiControl> currencyCaptionTextBox;
        private Lazy<IUiControl> procedureCaptionTextBox;
        private Lazy<IUiControl> procedurePicker;
        private Lazy<UiModelControl> warehouseDescriptionTextbox;
        private Lazy<IUiControl> warehouseChangeButton;
        private Lazy<IUiControl> isSimplifiedCheckBox;
        private Lazy<IUiControl> multipleOwnersCheckBox;
        private Lazy<IUiControl> customsMessageTimeDateBox;
        private Lazy<IUiBindableControl> declarationCodePicker;
        private Lazy<IUiControl> currencyTextBox;
        private Lazy<IUiControl> registrationNumberTextBox;
        private Lazy<IUiBindableControl> declarationMrnTextBox;
        private Lazy<IUiBindableControl> declarationLrnTextBox;
        private Lazy<IUiBindableControl> declarationDateBox;
        private Lazy<IUiControl> activeGoodCaptionTextBox;
        private Lazy<IUiControl> procedureRequestedTextBox;
        private Lazy<IUiControl> procedurePreviousTextBox;
        private Lazy<IUiControl> procedureCaptionBox;
        private Lazy<IUiControl> eoriCaptionBox;
        private Lazy<IUiControl> ownerCaptionBox;
        private Lazy<ICompanyInputControls> ownerControls;
        private Lazy<ICompanyInputControls> exporterControls;
        private Lazy<IUiControl> documentsList;

        public MsHeadUiModelController()
        {

        }

        public override bool IsReadOnly
        {
            get
            {
                // Read-only unless the document is a MuitineDocumentHead whose CanSave is exactly
                // true; a null CanSave or a different head type also counts as read-only.
                return (dataSource as MuitineDocumentHead)?.CanSave != true || base.IsReadOnly;
            }
        }

        /// <summary>
        /// Gives the interface an MsHead view of the base data source. The cast throws if the bound
        /// row is not an MsHead.
        /// </summary>
        MsHead IMsHeadUiModelControllerBase.DataSource
        {
            get { return (MsHead)base.DataSource; }
        }

        /// <summary>
        /// The OrmEntityRow call only runs when the row is of that type and is skipped for other
        /// rows. The listener setup registers the opposite head type: a storage controller listens
        /// to release heads and any other controller listens to storage heads. Both detail types
        /// are always registered.
        /// </summary>
        public MsHeadUiModelController(Fendezo.Klevas.Core.Controls.Factory factory, Fendezo.Klevas.Core.Orm.IOrmDataRow dataSource)
            : base(factory, dataSource)
        {
            (dataSource as OrmEntityRow)?.PrepareIDocumentItemsForEdit();
            if (typeof(T) == typeof(MsStorageHead))
                AddAdditionalDataChangeListener(typeof(MsReleaseHead), null);
            else
                AddAdditionalDataChangeListener(typeof(MsStorageHead), null);

            AddAdditionalDataChangeListener(typeof(MsStorageDetail), null);
            AddAdditionalDataChangeListener(typeof(MsReleaseDetail), null);
        }

        public IUiControl ReferenceCaptionTextBox { get { return referenceCaptionTextBox.Value; } }
        public IUiBindableControl ReferenceTextBox { get { return referenceTextBox.Value; } }
        public IUiControl CreatedCaptionTextBox { get { return createdCaptionTextBox.Value; } }
        public IUiControl CustomsMessageTimeCaptionTextBox { get { return customsMessageTimeCaptionTextBox.Value; } }
        public IUiControl ConsignmentDateBox { get { return consignmentDateBox.Value; } }
        public IUiControl CurrencyCaptionTextBox { get { return currencyCaptionTextBox.Value; } }
        public IUiControl ProcedureCaptionTextBox { get { return procedureCaptionTextBox.Value; } }
        public IUiControl WarehouseChangeButton { get { return warehouseChangeButton.Value; } }
        public UiModelControl WarehouseDescriptionTextbox { get { return warehouseDescriptionTextbox.Value; } }
        public IUiControl ProcedurePicker { get { return procedurePicker.Value; } }
        public IUiControl IsSimplifiedCheckBox { get { return isSimplifiedCheckBox.Value; } }
        public IUiControl MultipleOwnersCheckBox { get { return multipleOwnersCheckBox.Value; } }
        /// <summary>
        /// Uses ?. because the field is only assigned for storage heads, so this returns null for
        /// other heads instead of throwing.
        /// </summary>
        public IUiControl CustomsMessageTimeDateBox { get { return customsMessageTimeDateBox?.Value; } }
        public IUiBindableControl DeclarationCodePicker { get { return declarationCodePicker.Value; } }
        public IUiControl CurrencyTextBox { get { return currencyTextBox.Value; } }
        public IUiControl RegistrationNumberTextBox { get { return registrationNumberTextBox.Value; } }
        public IUiBindableControl DeclarationMrnTextBox { get { return declarationMrnTextBox.Value; } }
        public IUiBindableControl DeclarationLrnTextBox { get { return declarationLrnTextBox.Value; } }
        public IUiBindableControl DeclarationDateBox { get { return declarationDateBox.Value; } }
        public IUiControl ActiveGoodCaptionTextBox { get { return activeGoodCaptionTextBox.Value; } }
        public IUiControl ProcedureRequestedTextBox { get { return procedureRequestedTextBox.Value; } }
        public IUiControl ProcedurePreviousTextBox { get { return procedurePreviousTextBox.Value; } }
        public IUiControl ProcedureCaptionBox { get { return procedureCaptionBox.Value; } }
        public IUiControl EoriCaptionBox { get { return eoriCaptionBox.Value; } }
        public IUiControl OwnerCaptionBox { get { return ownerCaptionBox.Value; } }

        public ICompanyInputControls OwnerControls { get { return ownerControls.Value; } }
        public ICompanyInputControls ExporterControls { get { return exporterControls.Value; } }

        /// <summary>
        /// Null for non-storage heads, because InitializeStorageOnlyControls returns before
        /// assigning the field.
        /// </summary>
        public IUiControl DocumentsList { get { return documentsList?.Value; } }

        private bool ReleaseDetailsExists
        {
            get
            {
                // Starts from the document's own GoodsCount as a fallback. If the database count
                // below throws, the exception is swallowed and that fallback decides the result.
                var releaseDetailsCount = dataSource.GoodsCount.Value;
                try
                {
                    // Counts MsReleaseDetail rows whose headid equals this document's Id. A count
                    // of 0 makes the property false.
                    releaseDetailsCount = new OrmEntityRow().CountGetList<MsReleaseDetail>(Muitine.Core.Application.MuitineApplication.Environment, new Klevas.Core.Orm.Expression().Eq("headid", dataSource.Id));
                }
                catch { }
                return releaseDetailsCount > 0;
            }
        }

        protected override void InitializeControls()
        {
            currencyTextBox = new Lazy<IUiControl>(() => GetDocumentPicker(dataSource.Currency));
            referenceCaptionTextBox = new Lazy<IUiControl>(() => GetDocumentCaption(Lang.GetString("Numeris") + ":", width: 300));
            referenceTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.Reference));
            // The reference box is hidden by every UpdateScreenElements call. This handler shows
            // it only when a reference change is started, and it stays visible until the next
            // refresh.
            dataSource.OnInitiateReferenceChange += (sender, e) => ReferenceTextBox.Visible = true;
            createdCaptionTextBox = new Lazy<IUiControl>(() => GetDocumentCaption(Lang.GetString("MrnData") + ":"));
            customsMessageTimeCaptionTextBox = new Lazy<IUiControl>(() => GetDocumentCaption(Lang.GetString("PranMuitinDate") + ":"));
            consignmentDateBox = new Lazy<IUiControl>(() => GetDocumentDateBox(dataSource.ConsignmentDate));
            currencyCaptionTextBox = new Lazy<IUiControl>(() => GetDocumentCaption(Lang.GetString("Valiuta") + ":"));
            procedureCaptionTextBox = new Lazy<IUiControl>(() => GetDocumentCaption(Lang.GetString("TaikomaProcedura") + ":"));
            procedurePicker = new Lazy<IUiControl>(() =>
            {
                // The enum picker is bound by property name to StorageProcedure and shows each
                // enum name through ToTitle, at width 300. A change re-evaluates whether the
                // customs message time fields are shown.
                var model = GetEnumPicker<WarehouseProcedure>(Lang.GetString("TaikomaProcedura"), DataSource as Klevas.Core.Orm.OrmEntityRowCore, nameof(dataSource.StorageProcedure), name => name.ToTitle(), 300);
                var control = model.GetControl();
                control.TabStop = false;
                model.ValueChanged += UpdateCustomsMessageTimeVisibility;
                return control;
            });
            warehouseDescriptionTextbox = new Lazy<UiModelControl>(() =>
                    GetModelControlEx("Sandelis", () => GetDocumentTextBox(dataSource.WarehouseDescription), false, true, 380));
            warehouseChangeButton = new Lazy<IUiControl>(() => GetClassificationLink(new Action(ChangeWarehouse)));
            isSimplifiedCheckBox = new Lazy<IUiControl>(() =>
            {
                var model =
                    GetModelControlEx("SupaprastintaProced", () => GetDocumentCheckBox(dataSource.IsSimplified));
                var control = model.GetControl();
                model.ValueChanged += UpdateCustomsMessageTimeVisibility;
                return control;
            });
            // The owner picker state depends on the goods, so it is recomputed whenever the detail
            // count changes, as well as when the multiple-owners box is toggled.
            dataSource.DetailsCountHasChanged += (sender, e) =>
                SetOwnerPickerVisibility(sender);
            multipleOwnersCheckBox = new Lazy<IUiControl>(() =>
                {
                    var model = GetModelControlEx("VARIOUS", () => GetDocumentCheckBox(dataSource.VariousOwners));
                    var control = model.GetControl();
                    model.ValueChanged += SetOwnerPickerVisibility;
                    return control;
                }
            );
            // This box and the LRN text box below are both bound to DeclarationLrn; this one uses
            // the display-length variant.
            registrationNumberTextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(dataSource.DeclarationLrn));
            declarationCodePicker = new Lazy<IUiBindableControl>(() =>
            {
                IUiBindableControl control = GetDocumentPicker(dataSource.DeclarationCode);
                // Queues the refresh through the UI context's Post instead of calling it inside
                // the value-change notification. The refresh therefore runs after the current
                // change handling completes.
                dataSource.DeclarationCode.ValueChanged += (sender, e) => Klevas.Core.Application.UiSystem.Context.Post(
                        state => this.UpdateScreenElements(), null);
                control.Caption = Lang.GetString("Caption");
                control.ToolTipText = control.Caption;
                return control;
            }
            );
            declarationMrnTextBox = new Lazy<IUiBindableControl>(() =>
                {
                    IUiBindableControl control = GetDocumentUpperCaseTextBox(dataSource.DeclarationMrn);
                    control.Caption = Lang.GetString("Numeris") + " (MRN)";
                    return control;
                });
            declarationLrnTextBox = new Lazy<IUiBindableControl>(() =>
            {
                IUiBindableControl control = GetDocumentUpperCaseTextBox(dataSource.DeclarationLrn, width: 185);
                control.Caption = Lang.GetString("Numeris") + " (Lrn)";
                return control;
            }
            );
            declarationDateBox = new Lazy<IUiBindableControl>(() =>
            {
                IUiBindableControl control = GetDocumentDateBox(this.dataSource.DeclarationDate);
                control.Caption = Lang.GetString("MrnData");
                return control;
            }
            );
            activeGoodCaptionTextBox = new Lazy<IUiControl>(() => GetDocumentCaption(Lang.GetString("AktyviuPrekiuSk")));
            procedureCaptionBox = new Lazy<IUiControl>(() => GetDocumentCaption(Lang.GetString("ProcedL371"), width: 80));
            procedureRequestedTextBox = new Lazy<IUiControl>(() => GetDocumentPicker(dataSource.ProcedureRequested));
            eoriCaptionBox = new Lazy<IUiControl>(() => GetDocumentCaption(Lang.GetString("EORI"), width: 80));
            procedurePreviousTextBox = new Lazy<IUiControl>(() => GetDocumentPicker(dataSource.PreviousProcedure));
            ownerCaptionBox = new Lazy<IUiControl>(() => GetDocumentCaption(Lang.GetString("Savininkas")));
            // Unlike most fields, the owner controls are forced into existence on the very next
            // line. This is needed because the picker events, default user database and EORI
            // change handler must be attached while the screen is initialized.
            ownerControls = new Lazy<ICompanyInputControls>(() =>
                            new CompanyInputControls<T>(dataSource.OwnerOfConsignment, this));
            OwnerControls.AttachAfterCompanyPickerEvent();
            AttachCompanyPickers(dataSource.OwnerOfConsignment);
            OwnerControls.DefaultUserDb = "LT";
            // Changing the owner EORI triggers a full refresh, which recomputes procedure and
            // owner visibility among other things.
            OwnerControls.EoriNoPicker.ValueChangedEvent += (sender) => UpdateScreenElements();
            OwnerControls.Title1EditTextBox.Caption = Lang.GetString("NameSurname");
             InitializeStorageOnlyControls();
        }

        /// <summary>
        /// The EORI picker is hidden when VariousOwners is set. The multiple-owners checkbox can
        /// only be toggled while IsOneOwnerForAllGoods holds. Reading MultipleOwnersCheckBox also
        /// creates it if it was not built yet. The sender argument is not used, so it can also be
        /// called with null.
        /// </summary>
        private void SetOwnerPickerVisibility(object sender)
        {
            OwnerControls.EoriNoPicker.Visible = !dataSource.VariousOwners;
            MultipleOwnersCheckBox.Enabled = dataSource.IsOneOwnerForAllGoods();
        }

        private void ChangeWarehouse()
        {
            var warehouses = dataSource.Warehouse;
            // The picker gets the current warehouse and the screen area of the description edit
            // control; if that control was not created yet, Rectangle.Empty is passed instead.
            var eventArgs = new DataSourceEventArgs(warehouses, WarehouseDescriptionTextbox?.BindableEditControl?.ScreenRectangle ?? Rectangle.Empty);
            if(Klevas.Core.Application.UiSystem.ShowDialog(() => (new WarehousesPickerListUiModelForm().TypedInitialize(Klevas.Core.Application.UiSystem.Instance.Factory, eventArgs) as Klevas.Core.Controls.IUiForm)) == DialogResult.Cancel)
                return;
            // Stores the Clone() result of the picked record only if the dialog left an
            // MsWarehouses in the event args. With null or another type, nothing is changed and no
            // refresh runs.
            if ((eventArgs.DataSource as MsWarehouses)?.Clone() is MsWarehouses newWarehouse)
            {
                dataSource.Warehouse = newWarehouse;
                // IsChanged is set by hand because the warehouse is replaced as a whole object
                // rather than edited through a bound control.
                dataSource.IsChanged = true;
                UpdateScreenElements();
            }
        }
        private void InitializeStorageOnlyControls()
        {
            // Returns early for non-storage heads, leaving the three storage-only fields null.
            // Their properties and UpdateScreenElements account for this.
            var storageHead=this.DataSource as MsStorageHead;
            if (storageHead == null)
                return;
            documentsList = new Lazy<IUiControl>(() =>
            {
                // The documents list is built from the storage head's BindableComponent and allows
                // adding and deleting rows. It fills its container, starting at 500 by 200 with
                // AutoSize off.
                var modelDescriptor = new MsStorageDocumentsUiModelListDescriptor(((Klevas.Core.Orm.OrmEntityRowCore)this.DataSource).BindableComponent as MsStorageHead);
                modelDescriptor.CanCreateNewRecord = true;
                modelDescriptor.CanDeleteRows = true;
                modelDescriptor.Initialize(Factory);
                var control = modelDescriptor.GetControl();
                control.AutoSize = false;
                control.UiDockStyle = UiDockStyle.Fill;
                control.Size = new Size(500, 200);
                return control;
            });
            // The storageHead captured here is the non-null head checked above, so the ?. never
            // sees null when the factory runs.
            customsMessageTimeDateBox = new Lazy<IUiControl>(() => { var control = GetDocumentDateTimeBox(storageHead?.CustomsMessageTime); control.Caption = Lang.GetString("PranesimasMuitinei"); return control; });
            exporterControls = new Lazy<ICompanyInputControls>(() =>
                            new CompanyInputControls<T>(storageHead.ExporterOfGoods, this));
            // As with the owner, the exporter controls are created eagerly so their picker events
            // and default user database are set up at initialization.
            ExporterControls.AttachAfterCompanyPickerEvent();
            AttachCompanyPickers(storageHead.ExporterOfGoods);
            ExporterControls.DefaultUserDb = "LT";
        }
        private void AttachCompanyPickers(WarehouseCompany companyData)
        {
            // Turns on AlwaysPerformValidation for this company data. Each picker handler is only
            // added when none is registered yet, so a repeated call for the same company does not
            // stack a second dialog on one request.
            companyData.AlwaysPerformValidation = true;
            if (companyData.HomeCompanyPickerRequestIsEmpty)
                companyData.HomeCompanyPickerRequest += (eventArgs) =>
                        Klevas.Core.Application.UiSystem.ShowDialog(
                            () =>
                            {
                                // The home company picker also runs
                                // AdditionalCheckIfCanChooseRecord before a record is accepted;
                                // the foreign picker below has no such check.
                                var form = new Basic.UserDB.OrgaListPickerUiModeForm<Basic.UserDB.Organizacijos.orgalie>(args => new Basic.UserDB.OrgalieEditUiModelDescriptor(args));
                                form.AdditionalCheckIfCanChooseRecord += AdditionalCheckIfCanChooseRecord;
                                form.Initialize(Klevas.Core.Application.UiSystem.Instance.Factory, eventArgs);
                                return form.GetControl() as Klevas.Core.Controls.IUiForm;
                            });
            if (companyData.ForeignCompanyPickerRequestIsEmpty)
                companyData.ForeignCompanyPickerRequest += (eventArgs) =>
                        Klevas.Core.Application.UiSystem.ShowDialog(
                            () =>
                            {
                                var form = new Basic.UserDB.OrgaListPickerUiModeForm<Basic.UserDB.Organizacijos.orgauzs>(args => new Basic.UserDB.OrgauzsEditUiModelDescriptor(args));
                                form.Initialize(Klevas.Core.Application.UiSystem.Instance.Factory, eventArgs);
                                return form.GetControl() as Klevas.Core.Controls.IUiForm;
                            });
        }
        private void AdditionalCheckIfCanChooseRecord(object sender, EventArgs e)
        {
            var ea = e as System.ComponentModel.CancelEventArgs;
            // The warning is shown only when some goods detail has an owner that differs from the
            // header owner. Any answer other than OK sets Cancel, so the picker keeps the current
            // owner. With no such detail, the choice always goes ahead.
            if (
                dataSource.DetailWithDifferentThanHeaderOwnerExists()
                &&
                (Klevas.Core.Controls.UiWarnBox.Show(Lang.GetString("IfYouProceedTheOwnerInGoodsWillBeOverriden"),
                                             Lsys.GetString("CMD_TESTI_NUTRAUKTI"), Lsys.GetString("MSG_DEMESIO"),Klevas.Core.Controls.UiMessageBoxIcon.Question) != System.Windows.Forms.DialogResult.OK)
                )
                ea.Cancel = true;
        }
    
        public override void UpdateScreenElements()
        {
            // The base refresh runs first, and each line after it then sets the IsEditMode that
            // individual controls need. Reading these properties also creates any lazy control not
            // built yet.
            base.UpdateScreenElements();
            // The owner's display title is never editable, whatever the screen's edit mode.
            OwnerControls.Title1TextBox.IsEditMode = false;
            ConsignmentDateBox.IsEditMode = IsEditMode;
            DeclarationCodePicker.IsEditMode = IsEditMode;
            DeclarationMrnTextBox.IsEditMode = IsEditMode;
            DeclarationLrnTextBox.IsEditMode = IsEditMode;
            DeclarationDateBox.IsEditMode = IsEditMode;
            ProcedureRequestedTextBox.IsEditMode = IsEditMode;
            ProcedurePreviousTextBox.IsEditMode = IsEditMode;
            OwnerControls.EoriNrTextBox.IsEditMode = IsEditMode;
            OwnerControls.EoriNoPicker.IsEditMode = IsEditMode;
            OwnerControls.EoriNoPicker.UpdateBinding();
            OwnerControls.UpdateScreenElements();
            CurrencyTextBox.IsEditMode = IsEditMode;
            RegistrationNumberTextBox.IsEditMode = IsEditMode;
            // Both the owner edit title and the reference box are hidden here by default. The
            // storage branch below may show the edit title again, and the reference change handler
            // may show the reference box.
            OwnerControls.Title1EditTextBox.Visible = false;
            ReferenceTextBox.Visible = false;

            if (DataSource is MsStorageHead)
            {
                // For storage heads, the editable owner name is shown only when OwnerCode equals
                // this exact code; any other code keeps it hidden.
                OwnerControls.Title1EditTextBox.Visible = ((WarehouseTable)DataSource).OwnerCode.Equals("LT999999999999999");
                ExporterControls.EoriNoPicker.UpdateBinding();
                ExporterControls.UpdateScreenElements();
                // The documents list can only be used in edit mode.
                DocumentsList.Enabled = IsEditMode;
                UpdateCustomsMessageTimeVisibility(this);
            }
            // Procedure fields are hidden if any of these holds: the LT declaration code is "BDK",
            // the document kind is RedInvoice, or StorageProcedure is Procedure42. For example,
            // code "BDK" hides them whatever the procedure is.
            var isVisible = dataSource.DeclarationCodeLt.Value != "BDK" && dataSource.DeclarationDocumentKind != CustomsDocumentKind.RedInvoice && !(dataSource.StorageProcedure == WarehouseProcedure.Procedure42);
            SetProcedureFieldsVisibility(isVisible);
            WarehouseDescriptionTextbox.IsEditMode = false;
            WarehouseDescriptionTextbox.UpdateBinding();
            // UpdateControl is called after their Visible flags have been set above.
            ProcedureCaptionBox.UpdateControl();
            ProcedureRequestedTextBox.UpdateControl();
            ProcedurePreviousTextBox.UpdateControl();
            // Runs last so the owner picker and multiple-owners checkbox reflect the current
            // details after all other bindings have been refreshed.
            SetOwnerPickerVisibility(null);
        }

        private void SetProcedureFieldsVisibility(bool isVisible)
        {
            ProcedureCaptionBox.Visible = isVisible;
            ProcedureRequestedTextBox.Visible = isVisible;
            ProcedurePreviousTextBox.Visible = isVisible;
        }

        private void UpdateCustomsMessageTimeVisibility(object sender)
        {
            // Release heads have no customs message time fields, so they are left unchanged.
            if (DataSource is MsReleaseHead)
                return;
            // The fields are shown when the procedure is Procedure40 or the simplified flag is
            // set. For example, Procedure42 without the simplified flag hides both the date box
            // and its caption.
            if (dataSource.StorageProcedure == WarehouseProcedure.Procedure40 || dataSource.IsSimplified)
            {
                CustomsMessageTimeDateBox.Visible = true;
                CustomsMessageTimeCaptionTextBox.Visible = true;
            }
            else
            {
                CustomsMessageTimeDateBox.Visible = false;
                CustomsMessageTimeCaptionTextBox.Visible = false;
            }
        }

        protected override void ShowException(Exception ex)
        {
            // Logic validation errors are shown as an information-style markup warning with a
            // single button. All other exceptions go to the base handler.
            if (ex is LogicValidationException le)
                LogicValidationExceptionMarkupWarning.Show(le, "\\?\\!&Ok", "",UiMessageBoxIcon.Information);
            else
                base.ShowException(ex);
        }

        /// <summary>
        /// Sets IsLoaded and IsChanged to true before handing over to the base save, whatever their
        /// values were before, so the save runs with both flags set even if no bound field was
        /// edited.
        /// </summary>
        public override System.Threading.Tasks.Task Save()
        {
            ((Klevas.Core.Orm.OrmEntityRowCore)DataSource).IsLoaded = true;
            ((Klevas.Core.Orm.OrmEntityRowCore)DataSource).IsChanged = true;
            return base.Save();
        }
    }
  
}
