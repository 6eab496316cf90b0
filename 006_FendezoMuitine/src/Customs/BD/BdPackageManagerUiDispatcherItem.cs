/*
 * Connects one BD customs document, held in DataSource as a BDDocument, to its package-manager
 * forms and keeps the forms and the document in step. DefineDocumentForms creates five form
 * buttons. AfterDataLoad wires the document's show-form and change events to those buttons and to
 * refreshes. AttachDocumentEvents answers the document's dialog requests by building picker or
 * edit forms and handing them to ShowRequestForm. Next, Previous and the error-focusing paths
 * update the document's Navigator and then call NavigateToGoodAndFocus, which opens the BD form
 * for a good index below 2 and the BIS form otherwise.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas;
using Fendezo.Muitine.Basic.Classification.HelpasBd;
using Fendezo.Muitine.Basic.Kpn;
using Fendezo.Muitine.Basic.UserDB;
using Fendezo.Muitine.Basic.UserDB.Organizacijos;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Messages;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.BdBisListForm;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.BD.Header;
using Fendezo.Muitine.Customs.BD.Help;
using Fendezo.Muitine.Customs.BD.Taxes;
using Fendezo.Muitine.Customs.Bd.Bnd23;
using Fendezo.Muitine.Customs.Bd.Bis;
using Fendezo.Muitine.Customs.Bd.Car;
using Fendezo.Muitine.Customs.Bd.D44AdditionalInfo;
using Fendezo.Muitine.Customs.Bd.Gun;
using Fendezo.Muitine.Customs.Bd.TaxPaymentPickerForm;
using Fendezo.Muitine.Customs.Bis;
using Fendezo.Muitine.Customs.Vd;
using Fendezo.Muitine.Customs.Vd.Bis;
using Fendezo.Muitine.Mdas.Messages;
using Fendezo.Muitine.Dtar;
using Fendezo.Muitine.SVS.Data;

using System.Diagnostics;
using System.IO;

namespace Fendezo.Muitine.Customs.Bd {
	/// <summary>
	/// Dispatcher item for BD, BDK and CLE packages; most members cast DataSource to BDDocument and
	/// expect that cast to succeed.
	/// </summary>
	public class BdPackageManagerUiDispatcherItem : PackageManagerUiDispacherItem {
		/// <summary>
		/// Buttons returned by AddDocumentForm in DefineDocumentForms. They are null until then, so
		/// the form properties, AfterDataLoad and MarkActiveGood need DefineDocumentForms to have
		/// run first.
		/// </summary>
		private PackegeManagerDispatcherItemButton bdBis;
		private PackegeManagerDispatcherItemButton vd;
		private PackegeManagerDispatcherItemButton vdBis;
		private PackegeManagerDispatcherItemButton emv;
		private PackegeManagerDispatcherItemButton bd;

		/// <summary>
		/// Keeps the form buttons from being disposed twice when Dispose is called again.
		/// </summary>
		private bool isDisposed = false;
		/// <summary>
		/// Last goods count accepted through GoodsCountChanged; D05 is set back to it when a count
		/// change is not allowed to stand.
		/// </summary>
		private int goodsCounter = 0;

		public BdPackageManagerUiDispatcherItem() {
			
		}

		public BdPackageManagerUiDispatcherItem(dok_pak managerItem, PackageManagerUiDispatcher uiDispatcher) : base(managerItem, uiDispatcher) {

			
		}

		/// <summary>
		/// Without a BDDocument the caption is just the localized name. Otherwise the prefix
		/// depends on ManagerItem.Type: Cle gives "CLE - ", BD or BDr gives "BDK - ", and any other
		/// type gives "BD - ", each followed by the header's registration number.
		/// </summary>
		public override string Caption {
			get {
				string result = Lang.GetString("BendrasisDokumentas");
				if (DataSource != null) {
					BDDocument doc = DataSource as BDDocument;
					if (doc != null) {
						if (ManagerItem.Type == MuitineDocumentType.Cle)
							result = String.Format("CLE - {1}", Lang.GetString("BendrasisDokumentas"), doc.Header.D07.RegistrationNumber.Value);
						else if(ManagerItem.Type == MuitineDocumentType.BD || ManagerItem.Type == MuitineDocumentType.BDr)
							result = String.Format("BDK - {1}", Lang.GetString("BendrasisDokumentas"), doc.Header.D07.RegistrationNumber.Value);
						else
							result = String.Format("BD - {1}", Lang.GetString("BendrasisDokumentas"), doc.Header.D07.RegistrationNumber.Value);
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Uses the message's FocusField, or its DataSource when there is none. The good is taken
		/// from the item itself when it is a BdGoodGroup, or from its direct parent only; unlike
		/// FindGoodFromField, it does not walk further up the chain.
		/// </summary>
		public override void FocusError(BdErrorItem error) {
			IDocument currentDocumentItem = error?.ErrorMessage?.FocusField ?? error?.ErrorMessage?.DataSource;
			if (currentDocumentItem == null)
				return;
			BDGood good = null;
			if (currentDocumentItem is BdGoodGroup) {
				good = (currentDocumentItem as BdGoodGroup).Good;
			} else if (currentDocumentItem.Parent is BdGoodGroup) {
				good = (currentDocumentItem.Parent as BdGoodGroup).Good;
			} else if (currentDocumentItem.Parent is BDGood) {
				good = currentDocumentItem.Parent as BDGood;
			}
			FocusControlByField(currentDocumentItem, good);
		}

		/// <summary>
		/// A good numbered above 1 lives on the BIS form, so its focus action is queued on that
		/// form and the navigator is pointed at it. For example, D321 = 3 sets GoodIndex to 3, and
		/// NavigateToGoodAndFocus then picks the BIS form because 3 is not below 2. Every other
		/// field is focused at tab index 0 on the VD form (sender and receiver) or on the BD form.
		/// In each case the focus action is registered before the click that activates the form.
		/// </summary>
		private void FocusControlByField(IDocument field, BDGood good) {
			if (good != null && good.D321.Value > 1) {
				BdBisDocumentForm.SetFocusOnceAction(form => {
					IUiBindableControl control = form.GetControlByDocumentItem(field);
					control?.Focus();
				});
				good.Bd.Navigator.GoodIndex = good.D321.Value;
				good.OneTimeFocusDocumentItem = field?.GetDocumentItems()?.FirstOrDefault();
				NavigateToGoodAndFocus();
			} else {
				if (field is VdSender || field is VdReceiver) {
					VdDocumentForm.SetFocusOnceAction(form => {
						IUiBindableControl control = form.GetControlByDocumentItemAndTabIndex(field, 0);
						control?.Focus();
					});
					var button = GetByModelForm(VdDocumentForm);
					button.ButtonClick(this, new EventArgs());
				} else {
					BdDocumentForm.SetFocusOnceAction(form => {
						IUiBindableControl control = form.GetControlByDocumentItemAndTabIndex(field, 0);
						control?.Focus();
					});
					var button = GetByModelForm(BdDocumentForm);
					button.ButtonClick(this, new EventArgs());
				}
			}
		}

		/// <summary>
		/// Null fields are ignored. The owning good is found by walking all ancestors, so fields
		/// nested several levels below a good still reach the BIS form.
		/// </summary>
		public override void TryToFocusControlByDocumentField(IDocument field) {
			if (field == null)
				return;
			BDGood good = FindGoodFromField(field);
			FocusControlByField(field, good);
		}

		/// <summary>
		/// Recurses up the parents and returns the nearest BDGood, or null when the chain ends. For
		/// a field whose parent is a group and whose grandparent is a good, the first call sees the
		/// group and recurses, and the second call returns the good.
		/// </summary>
		private BDGood FindGoodFromField(IDocument field) {
			BDGood good = field?.Parent as BDGood;
			if (field?.Parent != null && good == null) {
				return FindGoodFromField(field.Parent);
			}
			return good;
		}

		/// <summary>
		/// Stores the active good's number in the navigator before the forms rebuild, so
		/// AfterUpdateFormsAction returns to the same good. It falls back to good 1 when no good is
		/// active.
		/// </summary>
		protected override void BeforeUpdateFormsAction() {
			base.BeforeUpdateFormsAction();
			var doc = DataSource as BDDocument;
			var good = doc.GetActiveGood(false);
			if (good == null)
				doc.Navigator.GoodIndex = 1;
			else
				doc.Navigator.GoodIndex = good.D321.Value;
		}

		protected override void AfterUpdateFormsAction() {
			base.AfterUpdateFormsAction();
			NavigateToGoodAndFocus();
		}

		/// <summary>
		/// A pending OneTimeFocusGood overrides the navigator index. Index 0 or 1 means the first
		/// good on the BD form; 2 and above go to the BIS form. Validation is switched off while
		/// the form is chosen and activated.
		/// </summary>
		internal void NavigateToGoodAndFocus() {
			BDDocument doc = DataSource as BDDocument;
			try {
				doc.IsValidationMode = false;
				int goodIndex = doc.Navigator.GoodIndex;
				if (doc.Navigator.OneTimeFocusGood != null)
					goodIndex = doc.Navigator.OneTimeFocusGood.D321.Value;
				
				if (goodIndex < 2) {
					// After the goods count changes, both forms rebind their goods lists before
					// the BD form is activated.
					if (doc.Navigator.IsGoodsCountJustChanged) {
						BdDocumentForm.ResetGoodsDataSource();
						BdBisDocumentForm.ResetGoodsDataSource();
					}
					var button = GetByModelForm(BdDocumentForm);
					button.ActivateFormAsync(this).ContinueWithUiExt(() => {
						// The continuation uses the captured local goodIndex, so clearing
						// OneTimeFocusGood in the finally block does not change which good it
						// opens.
						doc.Navigator.GoodIndex = goodIndex;
						BdDocumentForm.NavigateToGoodAndFocus();
					});
				} else {
					var button = GetByModelForm(BdBisDocumentForm);
					button.ActivateFormAsync(this).ContinueWithUiExt(() => {
						doc.Navigator.GoodIndex = goodIndex;
						BdBisDocumentForm.NavigateToGoodAndFocus();
					});
				}
			} finally {
				doc.Navigator.OneTimeFocusGood = null;
				doc.IsValidationMode = true;
			}
		}

		/// <summary>
		/// With page set, the BIS page index is advanced and any pending one-time focus is dropped
		/// so it cannot override the new page; otherwise the navigator steps to the next good.
		/// </summary>
		public override void Next(bool page = false) {
			BDDocument doc = DataSource as BDDocument;
			if (page) {
				doc.Navigator.BisPageIndex++;
				doc.Navigator.OneTimeFocusGood = null;
			} else {
				doc.Navigator.NextGood();
			}
			NavigateToGoodAndFocus();
		}

		/// <summary>
		/// Mirror of Next: it moves the BIS page index back, or steps the navigator to the previous
		/// good.
		/// </summary>
		public override void Previous(bool page = false) {
			BDDocument doc = DataSource as BDDocument;
			if (page) {
				doc.Navigator.BisPageIndex--;
				doc.Navigator.OneTimeFocusGood = null;
			} else {
				doc.Navigator.PreviousGood();
			}
			NavigateToGoodAndFocus();
		}

		#region Documents And Forms
		/// <summary>
		/// Each form property casts the Form of its button and yields null if that form is of
		/// another type.
		/// </summary>
		public BdDocumentUiModelForm BdDocumentForm {
			get {
				return bd.Form as BdDocumentUiModelForm;
			}
		}

		public BdBisDocumentUiModelForm BdBisDocumentForm {
			get {
				return bdBis.Form as BdBisDocumentUiModelForm;
			}
		}

		public VdDocumentUiModelForm VdDocumentForm {
			get {
				return vd.Form as VdDocumentUiModelForm;
			}
		}

		public VdBisDocumentUiModelForm VdBisDocumentForm {
			get {
				return vdBis.Form as VdBisDocumentUiModelForm;
			}
		}

		public EmvDocumentUiModelForm EmvForm {
			get {
				return emv.Form as EmvDocumentUiModelForm;
			}
		}

		/// <summary>
		/// Each form is built with this item as owner; the returned buttons back the form
		/// properties, the event wiring in AfterDataLoad, and Dispose.
		/// </summary>
		public override void DefineDocumentForms() {
			bd = AddDocumentForm(new BdDocumentUiModelForm(this));
			bdBis = AddDocumentForm(new BdBisDocumentUiModelForm(this));
			vd = AddDocumentForm(new VdDocumentUiModelForm(this));
			vdBis = AddDocumentForm(new VdBisDocumentUiModelForm(this));
			emv = AddDocumentForm(new EmvDocumentUiModelForm(this));
		}

		/// <summary>
		/// Buttons are released only on the first call and only when disposing is true, but
		/// base.Dispose still runs on every call.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (!isDisposed) {
				if (disposing) {
					bd?.Dispose();
					bdBis?.Dispose();
					vd?.Dispose();
					vdBis?.Dispose();
					emv?.Dispose();
				}
			}
			isDisposed = true;
			base.Dispose(disposing);
		}
		#endregion
		protected override void AfterDataLoad() {
			base.AfterDataLoad();
			BDDocument bdSource = DataSource as BDDocument;
			// The document can open its BIS, VD, VD BIS and EMV forms by raising these events,
			// which act like clicks on the matching buttons.
			bdSource.ShowBdBisFormEvent += bdBis.ButtonClick;
			bdSource.ShowVdFormEvent += vd.ButtonClick;
			bdSource.ShowVdBisFormEvent += vdBis.ButtonClick;
			bdSource.ShowEmvFormEvent += emv.ButtonClick;

			goodsCounter = bdSource.Goods.Count;
			// Before a new D05 value is validated, a value lower than the current number of goods
			// triggers a warning. If the user cancels, D05 is set back to the goods count; for
			// example, 5 goods and a new value of 3 becomes 5 again.
			bdSource.Header.D05.ValueChangedBeforeValidation += (sender, e) => {
				if (bdSource.Header.D05.Value < bdSource.Goods.Count) {
					if (UiWarnBox.Show(Lang.GetString("WarningSalinimuiPrekiu", bdSource.Goods.Count), LangSys.GetString("CMD_TESTI_NUTRAUKTI"), LangSys.GetString("MSG_DEMESIO"), UiMessageBoxIcon.Question) == UiMessageBoxButton.Cancel) {
						bdSource.Header.D05.Value = bdSource.Goods.Count;
					}
				}
			};

			// Refresh is posted to the UI context rather than run inside the value-change handler.
			bdSource.Header.D05.ValueChanged += (sender, e) => {
				UiSystem.Context.Post((state) => Refresh(), null);
			};
			// When D05 allows updating, the new count is kept, both forms recalculate their pages,
			// and the UI is refreshed and synchronized. Otherwise D05 is forced back to the last
			// accepted count.
			bdSource.GoodsCountChanged += (sender, e) => {
				if (bdSource.Header.D05.MustUpdate) {
					goodsCounter = bdSource.Goods.Count;
					BdDocumentUiModelForm bdForm = bd.Form as BdDocumentUiModelForm;
					bdForm.OnPageCountChange();
					BdBisDocumentUiModelForm bdBisForm = bdBis.Form as BdBisDocumentUiModelForm;
					bdBisForm.OnPageCountChange();
					UiSystem.Context.Post((state) => Refresh(), null);
					UiDispatcher.SynchronizeWithUi();
				} else {
					bdSource.Header.D05.Value = goodsCounter;
				}
			};
			bdSource.VDValueChanged += (sender, e) => {
				UiSystem.Context.Post((state) => Refresh(), null);
				UiDispatcher.SynchronizeWithUi();
			};
			// A MIF change triggers FullUpdate(true) directly instead of a posted Refresh.
			bdSource.MIFValueChanged += (sender, e) => {
				FullUpdate(true);
			};
			bdSource.BdSendChanged += (sender, e) => {
				UiSystem.Context.Post((state) => Refresh(), null);
			};

		}

		#region Event Registration
		/// <summary>
		/// Subscribes to the application-wide data-change registrator; UnregisterEvents must remove
		/// the same handler, or the global publisher keeps this item alive.
		/// </summary>
		protected override void RegisterEvents() {
			base.RegisterEvents();
			MuitineApplication.Environment.DataChangeRegistrator.DataChanged += OnDataChange;
		}

		protected override void UnregisterEvents() {
			base.UnregisterEvents();
			MuitineApplication.Environment.DataChangeRegistrator.DataChanged -= OnDataChange;
		}

		/// <summary>
		/// Only TraderLog changes are handled. LastUpdated and MustUpdateDocuments are merged, and
		/// the method returns when both are empty or null.
		/// </summary>
		private void OnDataChange(DataChangeEventArgs data) {
			if (data == null)
				return;
			
			if (data.Type == typeof(TraderLog)) {
				EmvSystemCommunicatorResult results = data.IdentityObject as EmvSystemCommunicatorResult;
				if ((results?.LastUpdated?.Count ?? 0) == 0 && (results?.MustUpdateDocuments?.Count ?? 0) == 0)
					return;
				IEnumerable<TraderLog> trdrs = new TraderLog[] { };
				if (results?.LastUpdated != null)
					trdrs = trdrs.Concat(results.LastUpdated);
				if (results?.MustUpdateDocuments != null)
					trdrs = trdrs.Concat(results.MustUpdateDocuments);
				if (trdrs.Count() == 0)
					return;
				
				// Keeps the first entry for each clrnnum, so duplicates collapse; entries A(x),
				// B(x), C(y) become A, C.
				trdrs = trdrs.GroupBy(item => item.clrnnum).Select(group => group.FirstOrDefault());
				UpdateMrn(trdrs);

				UiSystem.Context.Post((state) => Refresh(), null);
			}

		}

		/// <summary>
		/// Picks the first log whose trimmed cbdidnr equals the header's D07.D07 value, or whose
		/// trimmed clrnnum equals the registration number. When one matches, the document is
		/// updated from it and a FullUpdate(false) is posted; OnDataChange posts its own Refresh
		/// afterwards as well.
		/// </summary>
		private void UpdateMrn(IEnumerable<TraderLog> lastUpdated) {
			BDDocument bdSource = DataSource as BDDocument;
			if (bdSource == null)
				return;
			var updatedTraderLog = lastUpdated?.FirstOrDefault(item => item?.cbdidnr?.Trim() == bdSource?.Header?.D07?.D07?.Value || item?.clrnnum?.Trim() == bdSource?.Header?.D07?.RegistrationNumber?.Value);
			if (updatedTraderLog == null)
				return;
			bdSource.UpdateByEmvInfo(updatedTraderLog);
			UiSystem.Context.Post((sender) => FullUpdate(false), null);
		}
		#endregion

		#region Event Attachment
		/// <summary>
		/// Most handlers pass ShowRequestForm a factory that builds and initializes the requested
		/// form, together with the event args. The BD type change form is wired only for documents
		/// of kind BD. If any subscription throws, the error is shown, handlers already added stay
		/// attached, and IsValidationMode is not set.
		/// </summary>
		public override void AttachDocumentEvents(MuitineDocumentHead sender) {
			base.AttachDocumentEvents(sender);

			BDDocument bdSource = sender as BDDocument;
			try {

				bdSource.DocumentItemPropertiesRequest += (documentItem) => {
					// Reports the screen location of the item's control on the currently active
					// form.
					documentItem.Area = (ActiveForm as MuitineDocumentUiModelForm).GetControlScreenLocation(documentItem);
				};
				if (bdSource.DocumentKind == MuitineDocumentType.BD)
					bdSource.ChangeBdTypeFormRequest += (source, eventArgs) => ShowRequestForm(() => {
						var result = new BdTypeEditUiModelForm();
						result.Initialize(UiSystem.Instance.Factory, eventArgs.DataSource as OrmEntityRow);
						return result;
					}, eventArgs);
				bdSource.AdditionalDataFormRequest += (source, eventArgs) => ShowRequestForm(() => {
					var result = new BdAdditionalDataUiModelForm();
					result.Initialize(UiSystem.Instance.Factory, eventArgs.DataSource as OrmEntityRow);
					return result;
				}, eventArgs);
				bdSource.AddressFormRequest += (source, eventArgs) => ShowRequestForm(() => {
					BdCompany sd = eventArgs.DataSource as BdCompany;
					var result = new AddressEditUiModelForm();
					result.Initialize(UiSystem.Instance.Factory, eventArgs);
					return result;
				}, eventArgs);
				bdSource.ChooseHomeCompanyFormRequest += (eventArgs) => ShowRequestForm(() => {
					OrgaListPickerUiModeForm<orgalie> result = new OrgaListPickerUiModeForm<orgalie>((args) => new OrgalieEditUiModelDescriptor(args));
					result.Initialize(UiSystem.Instance.Factory, eventArgs);
					return result;
				}, eventArgs);
				bdSource.ChooseForeignCompanyFormRequest += (eventArgs) => ShowRequestForm(() => {
					OrgaListPickerUiModeForm<orgauzs> result = new OrgaListPickerUiModeForm<orgauzs>((args) => new OrgauzsEditUiModelDescriptor(args));
					result.Initialize(UiSystem.Instance.Factory, eventArgs);
					return result;
				}, eventArgs);
				bdSource.ChooseDecCompanyFormRequest += (eventArgs) => ShowRequestForm(() => {
					OrgaListPickerUiModeForm<orgadek> result = new OrgaListPickerUiModeForm<orgadek>((args) => new OrgadekEditUiModelDescriptor(args));
					result.Initialize(UiSystem.Instance.Factory, eventArgs);
					return result;
				}, eventArgs);
				bdSource.ChooseKpnCode8FormRequest += (eventArgs) => ShowRequestForm(() => {
					Kpn8UiModelForm result = new Kpn8UiModelForm(eventArgs);
					result.Initialize(UiSystem.Instance.Factory);
					return result;
				}, eventArgs);
				bdSource.ChooseKpnCode10FormRequest += (eventArgs) => ShowRequestForm(() => {
					Kpn10UiModelForm result = new Kpn10UiModelForm(eventArgs);
					result.Initialize(UiSystem.Instance.Factory);
					return result;
				}, eventArgs);
				bdSource.ChooseGoodsFormRequest += (eventArgs) => ShowRequestForm(() => {
					PrekListPickerUiModelForm result = new PrekListPickerUiModelForm((args) => new OrgaprekEditUiModelDescriptor(args));
					result.Initialize(UiSystem.Instance.Factory, eventArgs);
					return result;
				}, eventArgs);
				// The TARIC form is posted to the UI context instead of going through
				// ShowRequestForm.
				bdSource.ShowTaricFormRequest += (eventArgs) => UiSystem.Context.Post(state => TaricForm.Show(eventArgs), null);
				bdSource.ShowAmountFormRequest += (eventArgs) => ShowRequestForm(() => {
					BdAdditionalAmountUiModelForm result = new BdAdditionalAmountUiModelForm();
					result.Initialize(UiSystem.Instance.Factory, eventArgs.DataSource as OrmEntityRow);
					return result;
				}, eventArgs);
				bdSource.ExecuteDataTaskRequest += RunDataTaskForm;
				bdSource.PaymentMethodFormRequest += (eventArgs) => ShowRequestForm(() => {
					TaxPaymentPickerUiModelForm result = new TaxPaymentPickerUiModelForm(eventArgs);
					result.Initialize(UiSystem.Instance.Factory);
					return result;
				}, eventArgs);
				bdSource.ShowTaxesFormRequest += (eventArgs) => ShowRequestForm(() => {
					TaxesDataPickerUiModelForm result = new TaxesDataPickerUiModelForm(eventArgs);
					result.Initialize(UiSystem.Instance.Factory);
					return result;
				}, eventArgs);
				bdSource.ShowTaxesDocumentFormRequest += (listDataSource, eventArgs, good) => ShowRequestForm(() => {
					var result = new TaxesDocumentListUiModelForm<RequiredTaxesDocument>(good, Lang.GetString("DokumentuSarasas"), (doc) => new D44ForTaxesUiModelListDescriptor(doc, listDataSource), null, new Rectangle());
					result.Initialize(UiSystem.Instance.Factory);
					return result;
				}, eventArgs);
				// Cancel is true unless the chosen name is an existing file; SearchText always
				// receives the returned name.
				bdSource.ShowFileNameDialogRequest += (dataArgs) => {
					ShowNativeForm((args) => {
						string newFileName = UiSystem.Instance.Factory.UserInterface.FilePickers.ShowFileNameDialog(args.SearchText, null);
						if (!File.Exists(newFileName)) {
							args.Cancel = true;
						} else {
							args.Cancel = false;
						}
						args.SearchText = newFileName;
					}, dataArgs);
				};
				bdSource.ShowWarningRequest += PackageManagerUiDispacherItem.ShowWarning;
				bdSource.ShowQuestionWarningRequest += PackageManagerUiDispacherItem.ShowQuestionWarning;
				bdSource.ShowExceptionRequest += PackageManagerUiDispacherItem.ShowException;
				// The car form is initialized with the good's car record only when a data source
				// is given; otherwise it is returned uninitialized.
				bdSource.CarFormRequest += (eventArgs) => ShowRequestForm(() => {
					CarUiModelForm result = new CarUiModelForm();
					if (eventArgs.DataSource != null)
						result.Initialize(UiSystem.Instance.Factory, (eventArgs.DataSource as BDGood).D31.CarRecord);
					return result;
				}, eventArgs);
				// Opens a fixed search path appended to the vehicle register address from the
				// application settings.
				bdSource.ShowRegitraFormRequest += (bodyNo) => {
					Fendezo.Klevas.Core.Application.UiSystem.OpenAddress(MuitineApplication.Environment.AppSettings?.VehicleRegisterAddress + "/services/vehicle-registration/data-search");
				};

				// Same pattern as the car form, but using the good's gun record.
				bdSource.GunFormRequest += (eventArgs) => ShowRequestForm(() => {
					GunUiModelForm result = new GunUiModelForm();
					if (eventArgs.DataSource != null)
						result.Initialize(UiSystem.Instance.Factory, (eventArgs.DataSource as BDGood).D31.GunRecord);
					return result;
				}, eventArgs);
				bdSource.D52DataFormRequest += (eventArgs) => ShowRequestForm(() => {
					D52DataUiModelForm result = new D52DataUiModelForm();
					result.Initialize(UiSystem.Instance.Factory, eventArgs.DataSource as OrmEntityRow);
					return result;
				}, eventArgs);
				bdSource.AdditionalGoodDataFormRequest += (source, eventArgs) => ShowRequestForm(() => {
					BdBisAdditionalDataUiModelForm result = new BdBisAdditionalDataUiModelForm();
					result.Initialize(UiSystem.Instance.Factory, eventArgs.DataSource as OrmEntityRow);
					return result;
				}, eventArgs);
				bdSource.D44AdditionalGoodDataFormRequest += (source, eventArgs) => ShowRequestForm(() => {
					D44UiModelForm result = new D44UiModelForm();
					result.Initialize(UiSystem.Instance.Factory, eventArgs.DataSource as OrmEntityRow);
					return result;
				}, eventArgs);
				bdSource.GoodAttachmentsFormRequest += (source, eventArgs) => ShowRequestForm(() => {
					var result = new D44AttachmentsUiModelForm(eventArgs.DataSource as BDGood, "AAAAA", (good) => new D44AttachmentsUiModelListDescriptor(good, (eventArgs.DataSource as BDGood).Bd.Header.AttachmentsList));
					result.Initialize(UiSystem.Instance.Factory);
					return result;
				}, eventArgs);
				bdSource.ShowBdHelpFormRequest += (eventArgs) => ShowRequestForm(() => {
					ShowBdHelpUiModelForm uiModelForm = new ShowBdHelpUiModelForm();
					uiModelForm.Initialize(UiSystem.Instance.Factory, eventArgs, eventArgs.DataSource as helpasbd);
					return uiModelForm;
				}, eventArgs);
				// Send runs the SVS header picker synchronously on the UI context, so the handler
				// returns only after picking has finished.
				bdSource.SvsHeadersPickRequest += (eventArgs) => {
					UiSystem.Context.Send((state) => {
						(MuitineApplication.Environment?.SVSModule?.Factory as SVSModuleFactory)?.PickSvsHeaders(state as SvsHeadersDataEventArgs);
					}, eventArgs);
				};
				// Same synchronous pattern for picking SVS detail lines.
				bdSource.SvsLinesPickRequest += (eventArgs) => {
					UiSystem.Context.Send((state) => {
						(MuitineApplication.Environment?.SVSModule?.Factory as SVSModuleFactory)?.PickSvsDetails(state as SvsDetailDataEventArgs);
					}, eventArgs);
				};
				bdSource.IsValidationMode = true;

			} catch (Exception e) {
				UiExceptionBox.Show(e);
				bdSource = null;
			}
		}
		#endregion

		/// <summary>
		/// On the BD form the first good's D33 item becomes active; on the BIS form the second
		/// good's does, matching NavigateToGoodAndFocus, where goods from 2 up use the BIS form.
		/// </summary>
		internal override void MarkActiveGood() {
			BDDocument doc = DataSource as BDDocument;
			if (ActiveForm == BdDocumentForm) {
				if (doc?.Goods.FirstOrDefault()?.D33?.D33 != null)
					doc.ActiveGoodItem = doc.Goods.FirstOrDefault().D33.D33;
			}
			if (ActiveForm == BdBisDocumentForm) {
				if (doc?.Goods.Count > 1 && doc?.Goods[1].D33?.D33 != null)
					doc.ActiveGoodItem = doc.Goods[1].D33.D33;
			}
		}

		/// <summary>
		/// Handler for ExecuteDataTaskRequest; it forwards the request to UiSystem.RunDataTaskForm.
		/// </summary>
		protected void RunDataTaskForm(DataTaskEventArgs eventArgs) {
			UiSystem.RunDataTaskForm(eventArgs, true);
		}
	}
}
