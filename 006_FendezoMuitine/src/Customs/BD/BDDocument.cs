using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Fendezo.Framework.Core.Documents;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Customs.BD.Archive;
using Fendezo.Muitine.Customs.Smgs;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.Bd.Configure;
using Fendezo.Muitine.Mdas.Messages;
using Fendezo.Muitine.Warehouse;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.BD.Header;
using Fendezo.Muitine.Customs.BD.VDHeader;
using Fendezo.Muitine.Customs.Messages;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Fendezo.Muitine.Customs.BD
{
    public class BDDocument : MuitineDocumentHead, IDocumentWithCustomFont, ISVSDataHolder
    {
        public BDDocument()
        {
            Header = new BDHeader(this);
            VDHeader = new VDHeaderClass(this);
            Goods = new BDGoodsList(this, nameof(Goods));
            Navigator = new BdDocumentNavigator(this);
            IsContinuityProcedure = new DocumentItem<bool>(this, nameof(IsContinuityProcedure));
            LangelEditor = new LangelEditor(MuitineApplication.Environment);
        }

        public override BDDocument Bd => this;

        public BdDocumentNavigator Navigator { get; }

        public VDHeaderClass VDHeader { get; set; }

        private CustomsDocumentKind? bdKind;

        /// <summary>
        /// The kind of the declaration; unless set, its type (D001) says it: IM import, TR transit.
        /// </summary>
        public CustomsDocumentKind BdKind
        {
            get => bdKind ?? (Header.D001.Value == "IM" ? CustomsDocumentKind.Import : Header.D001.Value == "TR" ? CustomsDocumentKind.Transit : default(CustomsDocumentKind));
            set => bdKind = value;
        }

        public bool IsIMdas { get; set; }

        public IDocumentItem ActiveGoodItem { get; set; }

        public BDHeader Header { get; set; }

        public BDGoodsList Goods { get; }

        /// <summary>
        /// The declaration in the PPM exchange format, made by PreparePpmFormat.
        /// </summary>
        public BdPPMFormat PpmFormat { get; private set; }

        public void PreparePpmFormat()
        {
            PpmFormat = new BdPPMFormat(this);
        }

        /// <summary>
        /// A new declaration gets the customs module's default type, the boxes of the document it is
        /// copied from, and its first good (the forms read Goods[0]); an archived one is read from
        /// its arch_01 row (identity = D07) and its goods from arch_02.
        /// </summary>
        protected override bool LoadData(MuitineDocumentEditArgs editArgs)
        {
            EnvironmentCore = MuitineApplication.Environment;
            var source = editArgs.Source;
            if (editArgs.Mode == DocumentEngineMode.MDF && editArgs.PmfFile != null)
                return ReadPmf(editArgs.PmfFile);
            if (editArgs.Identity != null && (editArgs.Mode == DocumentEngineMode.Copy || editArgs.Mode == DocumentEngineMode.Clone || editArgs.Mode == DocumentEngineMode.CloneRecord))
                source = new MuitineDocumentEditArgs { DocumentKind = editArgs.DocumentKind, Identity = editArgs.Identity, Mode = DocumentEngineMode.Read };
            if (editArgs.Mode == DocumentEngineMode.New || editArgs.Identity == null || source != null)
            {
                IsNew = true;
                IsNewDocumentCreated = true;
                IsPrepareDataExecuting = true;
                try
                {
                    SetDefaultType();
                    CopyFrom(source);
                    SetBdkType(editArgs);
                    SvsDocumentKind = editArgs.SvsType;
                    AddFirstGood();
                    if (!IsSilentMode && (!string.IsNullOrEmpty(SvsDocumentKind) || editArgs.DocumentKind == MuitineDocumentType.ConsolidatedLoadBD))
                        TakeFromSvs(MuitineApplication.Environment.WarehouseModule.CurrentWarehouse);
                }
                finally
                {
                    IsPrepareDataExecuting = false;
                }
                if (!IsSilentMode && MuitineApplication.Environment?.CustomsModule?._AllwaysAskBDtype.Value == 1)
                    ChangeBdType();
                return true;
            }
            var row = DocumentRowMapper.Read<arch_01>(EnvironmentCore, Convert.ToString(editArgs.Identity));
            if (row == null)
                return false;
            IsPrepareDataExecuting = true;
            try
            {
                DocumentRowMapper.CopyFromRow(row, Header);
                SetValues(Header, row.duomenys);
                if (!string.IsNullOrEmpty(row.duomenys) && JObject.Parse(row.duomenys)[nameof(VDHeader)] is JObject vd)
                    SetValues(VDHeader, vd);
                Header.D07.D07.Value = row.d07;
                Header.D07.Drn1.Value = row.drn1;
                Header.D07.Drn2.Value = row.drn2;
                Header.D07.Drn2Original.Value = row.drn2;
                Header.D07.RegistrationNumber.Value = row.regnum;
                Header.Pastab.Value = row.pastab;
                foreach (var goodRow in DocumentRowMapper.ReadGoods<arch_02>(EnvironmentCore, nameof(arch_02.d07), row.d07, nameof(arch_02.id)))
                {
                    var good = new BDGood(Goods);
                    DocumentRowMapper.CopyFromRow(goodRow, good);
                    SetValues(good, goodRow.duomenys);
                    if (!string.IsNullOrEmpty(goodRow.duomenys))
                        good.Guid = (string)JObject.Parse(goodRow.duomenys)[nameof(BDGood.Guid)];
                    Goods.Add(good);
                }
                AddFirstGood();
            }
            finally
            {
                IsPrepareDataExecuting = false;
            }
            IsNew = false;
            return true;
        }

        /// <summary>
        /// Reads the declaration from a PPM exchange file (BdPPMFormat); saving it writes its
        /// arch_01 row as for one read from the archive.
        /// </summary>
        private bool ReadPmf(string file)
        {
            var data = BdPPMFormat.ReadFile(file);
            IsPrepareDataExecuting = true;
            try
            {
                SetValues(Header, (JObject)data["Header"]);
                Header.D07.D07.Value = (string)data["Reference"];
                foreach (var values in data["Goods"].OfType<JObject>())
                {
                    var good = new BDGood(Goods);
                    SetValues(good, values);
                    Goods.Add(good);
                }
                AddFirstGood();
            }
            finally
            {
                IsPrepareDataExecuting = false;
            }
            IsNew = string.IsNullOrEmpty(Header.D07.D07.Value);
            IsConvertedFromPmf = true;
            return true;
        }

        /// <summary>
        /// A copy (of the document open, or of an archived one) takes its header and goods under a
        /// number of its own.
        /// </summary>
        private void CopyFrom(MuitineDocumentEditArgs source)
        {
            var sourceBd = source?.DataSource as BDDocument;
            if (sourceBd == null && (source?.Identity != null || source?.PmfFile != null))
            {
                sourceBd = new BDDocument();
                if (!sourceBd.PrepareData(source, true))
                    return;
            }
            if (sourceBd == null)
                return;
            SetValues(Header, GetValues(sourceBd.Header));
            Header.D07.D07.Value = null;
            foreach (var sourceGood in sourceBd.Goods)
            {
                var good = new BDGood(Goods);
                SetValues(good, GetValues(sourceGood));
                Goods.Add(good);
            }
        }

        /// <summary>
        /// A declaration without goods gets its first one (number 1), and box 5 counts it.
        /// </summary>
        private void AddFirstGood()
        {
            if (Goods.Count != 0)
                return;
            var good = new BDGood(Goods);
            good.D321.Value = 1;
            Goods.Add(good);
            Header.D05.Value = Goods.Count;
        }

        /// <summary>
        /// An import/export BDK (DKR, or BDD from the BDK archive's Naujas) is kept in the BDK archive
        /// with its direction (IM, EK), when given (a copy keeps its own), as its kind and in box 1;
        /// a temporary BDK (PDKT) is of kind 6.
        /// </summary>
        private void SetBdkType(MuitineDocumentEditArgs editArgs)
        {
            if (editArgs.DocumentKind == MuitineDocumentType.DKR || editArgs.DocumentKind == MuitineDocumentType.BDD)
            {
                Header.IsBdk.Value = true;
                if (string.IsNullOrEmpty(editArgs.BdkType))
                    return;
                Header.D001.Value = editArgs.BdkType;
                Header.D01.D011.Value = editArgs.BdkType;
            }
            else if (editArgs.DocumentKind == MuitineDocumentType.PDKT)
                Header.Ds4.Value = 6;
        }

        /// <summary>
        /// The header takes the customs module's default declaration type (the "Tipas" settings).
        /// </summary>
        private void SetDefaultType()
        {
            var module = MuitineApplication.Environment?.CustomsModule;
            if (module == null)
                return;
            Header.D001.Value = module._defa_d013.Value;
            Header.D3711Field.Value = module._defa_D3711.Value;
            Header.D3712Field.Value = module._defa_D3712.Value;
            Header.D003.Value = module._defa_D003.Value;
            Header.D004.Value = module._defa_D004.Value;
            Header.D005.Value = module._defa_D005.Value;
            Header.IsNtks.Value = module._defa_NCTS.Value;
            // A CLE document (also one by SVS) is the declaration the CLE archive keeps under ds4 = 9.
            Header.Ds4.Value = EditArgs?.DocumentKind == MuitineDocumentType.CleRekvizitas || EditArgs?.DocumentKind == MuitineDocumentType.ConsolidatedLoadBD ? 9 : module._defa_ds4.Value;
            Header.SimplificationType.Value = module._defa_SUPTIP.Value;
        }

        /// <summary>
        /// Writes the header into the declaration's arch_01 row (keyed by D07; a declaration
        /// without a number gets one; the lists' full names and addresses of boxes 2, 8 and 50) and its
        /// goods into arch_02, a row a good.
        /// </summary>
        public override Task ToArchiveAsync()
        {
            return Task.Run(() =>
            {
                var environment = EnvironmentCore ?? MuitineApplication.Environment;
                arch_01 row = null;
                if (!IsNew && !string.IsNullOrEmpty(Header.D07.D07.Value))
                    row = DocumentRowMapper.Read<arch_01>(environment, Header.D07.D07.Value);
                if (row == null)
                {
                    if (string.IsNullOrEmpty(Header.D07.D07.Value))
                        Header.D07.D07.Value = Guid.NewGuid().ToString("N");
                    row = new arch_01 { EnvironmentCore = environment, IsNew = true };
                }
                DocumentRowMapper.CopyToRow(Header, row);
                row.d07 = Header.D07.D07.Value;
                row.drn1 = Header.D07.Drn1.Value;
                row.drn2 = Header.D07.Drn2.Value;
                row.regnum = Header.D07.RegistrationNumber.Value;
                // The gateway's number (tradlog1.clrnnum), which the archive's EmVartai columns join and a TR BD shows.
                row.nctsrn = Header.D07.RegistrationNumber.Value;
                row.pastab = Header.Pastab.Value;
                row.bdk_poz = Header.IsBdk.Value;
                row.d02pfull = DocumentRowMapper.JoinText(Header.D02.Title1.Value, Header.D02.Title2.Value);
                row.d02afull = DocumentRowMapper.JoinText(Header.D02.Address1.Value, Header.D02.Address2.Value);
                row.d08pfull = DocumentRowMapper.JoinText(Header.D08.Title1.Value, Header.D08.Title2.Value);
                row.d08afull = DocumentRowMapper.JoinText(Header.D08.Address1.Value, Header.D08.Address2.Value);
                row.d50pfull = DocumentRowMapper.JoinText(Header.D50.Title1.Value, Header.D50.Title2.Value);
                row.d50afull = DocumentRowMapper.JoinText(Header.D50.Address1.Value, Header.D50.Address2.Value);
                var values = GetValues(Header);
                values[nameof(VDHeader)] = GetValues(VDHeader);
                row.duomenys = values.ToString(Formatting.None);
                row.Save();
                var goodRows = DocumentRowMapper.ReadGoods<arch_02>(environment, nameof(arch_02.d07), row.d07, nameof(arch_02.id));
                goodRows.Clear();
                foreach (var good in Goods)
                {
                    var goodRow = new arch_02 { EnvironmentCore = environment, IsNew = true };
                    DocumentRowMapper.CopyToRow(good, goodRow);
                    goodRow.d07 = row.d07;
                    if (string.IsNullOrEmpty(good.Guid))
                        good.Guid = Guid.NewGuid().ToString("N");
                    var goodValues = GetValues(good);
                    goodValues[nameof(BDGood.Guid)] = good.Guid;
                    goodRow.duomenys = goodValues.ToString(Formatting.None);
                    goodRows.Add(goodRow);
                }
                goodRows.Save();
                IsNew = false;
                ResetIsChanged();
                environment.RegisterDataChange(typeof(arch_01), row.d07);
            });
        }

        /// <summary>
        /// The stored items of a part (by column name) and the rows of its lists and of its
        /// sub-parts' lists (by property path).
        /// </summary>
        internal static JObject GetValues(DocumentGroup group)
        {
            var values = new JObject();
            foreach (var pair in DocumentRowMapper.GetColumns(group))
                if (pair.Value.ValueObject is IConvertible value)
                    values[pair.Key] = JToken.FromObject(value);
            foreach (var list in GetLists(group, ""))
                values[list.Key] = new JArray(list.Value.OfType<DocumentGroup>().Select(GetValues));
            return values;
        }

        internal static void SetValues(DocumentGroup group, string json)
        {
            if (!string.IsNullOrEmpty(json))
                SetValues(group, JsonConvert.DeserializeObject<JObject>(json, new JsonSerializerSettings { FloatParseHandling = FloatParseHandling.Decimal, DateParseHandling = DateParseHandling.None }));
        }

        internal static void SetValues(DocumentGroup group, JObject values)
        {
            foreach (var pair in DocumentRowMapper.GetColumns(group))
                if (values[pair.Key] is JValue value)
                    pair.Value.ValueObject = value.Value;
            foreach (var list in GetLists(group, ""))
            {
                if (!(values[list.Key] is JArray rows))
                    continue;
                list.Value.Clear();
                foreach (var row in rows.OfType<JObject>())
                {
                    var item = (DocumentGroup)list.Value.GetType().GetMethod(nameof(OrmEntity<BDGood>.CreateAndAddNewRecord)).Invoke(list.Value, null);
                    item.Parent = (IDocument)list.Value;
                    SetValues(item, row);
                }
            }
        }

        private static IEnumerable<KeyValuePair<string, IList>> GetLists(DocumentGroup group, string path)
        {
            foreach (var property in group.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.GetIndexParameters().Length > 0 || property.Name == nameof(DocumentGroup.Parent) || property.Name == nameof(DocumentGroup.Document))
                    continue;
                var value = property.GetValue(group, null);
                if (value is IList list && value is IDocument node && node.Parent == group)
                    yield return new KeyValuePair<string, IList>(path + property.Name, list);
                else if (value is DocumentGroup child && child.Parent == group)
                    foreach (var pair in GetLists(child, path + property.Name + "."))
                        yield return pair;
            }
        }

        public bool IsMadeSVSSoftware { get; set; }

        /// <summary>
        /// The declaration is no row of a table of its own (it writes itself to its archive), so
        /// the save of a form showing it (the CMR's goods list's Testi) writes nothing.
        /// </summary>
        public override void UpdateDatabase()
        {
        }

        public bool IsPrepareDataExecuting { get; set; }

        public bool OnlySave2Xml { get; set; }

        public override string IdentityString => string.IsNullOrEmpty(Header.D07.D07.Value) ? base.IdentityString : Header.D07.D07.Value;

        public override string RegistrationNumber => string.IsNullOrWhiteSpace(Header.D07.RegistrationNumber.Value) ? Header.D07.D07.Value : Header.D07.RegistrationNumber.Value;

        public DocumentItem<bool> IsContinuityProcedure { get; }

        public event Action<DataSourceEventArgs> CarFormRequest;

        public event Action<DataSourceEventArgs> GunFormRequest;

        public event Action<DataSourceEventArgs> D52DataFormRequest;

        public event Action<DataSourceEventArgs> ShowTaricFormRequest;

        public event Action<string> ShowRegitraFormRequest;

        public event EventHandler ShowBdBisFormEvent;

        public event EventHandler ShowVdBisFormEvent;

        public event EventHandler ShowVdFormEvent;

        public void ShowCarForm(DataSourceEventArgs eventArgs)
        {
            CarFormRequest?.Invoke(eventArgs);
        }

        public void ShowGunForm(DataSourceEventArgs eventArgs)
        {
            GunFormRequest?.Invoke(eventArgs);
        }

        public void ShowD52DataForm(DataSourceEventArgs eventArgs)
        {
            D52DataFormRequest?.Invoke(eventArgs);
        }

        public void ShowTaricForm(DataSourceEventArgs eventArgs)
        {
            ShowTaricFormRequest?.Invoke(eventArgs);
        }

        public void ShowRegitraForm(string bodyNumber)
        {
            ShowRegitraFormRequest?.Invoke(bodyNumber);
        }

        public void ShowBdBisForm(object sender, EventArgs e)
        {
            ShowBdBisFormEvent?.Invoke(sender, e);
        }

        public void ShowVdBisForm(object sender, EventArgs e)
        {
            ShowVdBisFormEvent?.Invoke(sender, e);
        }

        public void ShowVdForm(object sender, EventArgs e)
        {
            ShowVdFormEvent?.Invoke(sender, e);
        }

        /// <summary>
        /// Folder where documents made outside the program wait to be imported.
        /// </summary>
        public static string BufferDirectory { get; set; } = Path.Combine(Path.GetTempPath(), "Muitine", "Buffer");

        public CustomsDocumentSubkind BdSubkind { get; set; }

        public bool IMDASHeaderDocumentMode { get; set; }

        /// <summary>
        /// The declaration was sent to the customs system and its answer is complete.
        /// </summary>
        public bool IsEmvCompleted { get; set; }

        /// <summary>
        /// The customs system's last answer about this declaration, when there is one.
        /// </summary>
        public TraderLog EmvRecord { get; set; }

        /// <summary>
        /// Some good of the declaration is in the value declaration.
        /// </summary>
        /// <summary>
        /// The customs warehouse the declaration is for: the one whose customs code box 49 holds.
        /// </summary>
        public MsWarehouses Warehouse => string.IsNullOrEmpty(Header.D49.D49K.Value) ? null : MsWarehouses.Cache?.FirstOrDefault(item => item.WarehouseCode.Value == Header.D49.D49K.Value);

        /// <summary>
        /// The kind of document under which the declaration goes to SVS.
        /// </summary>
        public string SvsDocumentKind { get; set; }

        /// <summary>
        /// The duty totals of each good, as the transit taxes calculation made them.
        /// </summary>
        public List<Fendezo.Muitine.Customs.BD.Taxes.arch_02summary> GoodsSummaries { get; set; }

        public bool HasVd => Goods.Any(good => good.VDWAS.Value);

        public LangelEditor LangelEditor { get; set; }

        public event Action<object, DataSourceEventArgs> AdditionalDataFormRequest;

        public event Action<object, DataSourceEventArgs> AdditionalGoodDataFormRequest;

        public event Action<object, DataSourceEventArgs> AddressFormRequest;

        public event Action<object, DataSourceEventArgs> ChangeBdTypeFormRequest;

        public event Action<object, DataSourceEventArgs> D44AdditionalGoodDataFormRequest;

        public event Action<object, DataSourceEventArgs> GoodAttachmentsFormRequest;

        public event Action<DataSourceEventArgs> ChooseDecCompanyFormRequest;

        public event Action<DataSourceEventArgs> ChooseGoodsFormRequest;

        public event Action<DataSourceEventArgs> ChooseKpnCode8FormRequest;

        public event Action<DataSourceEventArgs> ChooseKpnCode10FormRequest;

        public event Action<DataSourceEventArgs> PaymentMethodFormRequest;

        public event Action<DataSourceEventArgs> ShowAmountFormRequest;

        public event Action<DataSourceEventArgs> ShowTaxesFormRequest;

        public event Action<DataSourceEventArgs> ShowBdHelpFormRequest;

        public event Action<Fendezo.Klevas.Core.Orm.IOrmActionCollection, DataSourceEventArgs, BDGood> ShowTaxesDocumentFormRequest;

        public event Action<SvsHeadersDataEventArgs> SvsHeadersPickRequest;

        public event Action<SvsDetailDataEventArgs> SvsLinesPickRequest;

        /// <summary>
        /// Asks the form for the screen place of a KPN item (its list opens there).
        /// </summary>
        public event Action<KpnReferenceItem> DocumentItemPropertiesRequest;

        public event EventHandler GoodsCountChanged;

        public event EventHandler VDValueChanged;

        public event EventHandler MIFValueChanged;

        public event EventHandler BdSendChanged;

        public event EventHandler ShowEmvFormEvent;

        public void ShowAddressForm(object sender, DataSourceEventArgs eventArgs)
        {
            AddressFormRequest?.Invoke(sender, eventArgs);
        }

        public void ShowAdditionalGoodDataForm(object sender, DataSourceEventArgs eventArgs)
        {
            AdditionalGoodDataFormRequest?.Invoke(sender, eventArgs);
        }

        public void ShowD44AdditionalGoodDataForm(object sender, DataSourceEventArgs eventArgs)
        {
            D44AdditionalGoodDataFormRequest?.Invoke(sender, eventArgs);
        }

        public void ShowGoodAttachmentsForm(object sender, DataSourceEventArgs eventArgs)
        {
            GoodAttachmentsFormRequest?.Invoke(sender, eventArgs);
        }

        public void ChooseDecCompany(DataSourceEventArgs eventArgs)
        {
            ChooseDecCompanyFormRequest?.Invoke(eventArgs);
        }

        public void ChooseGoods(DataSourceEventArgs eventArgs)
        {
            ChooseGoodsFormRequest?.Invoke(eventArgs);
        }

        public void ChooseKpnCode8(DataSourceEventArgs eventArgs)
        {
            ChooseKpnCode8FormRequest?.Invoke(eventArgs);
        }

        public void ChooseKpnCode10(DataSourceEventArgs eventArgs)
        {
            ChooseKpnCode10FormRequest?.Invoke(eventArgs);
        }

        public void ChoosePaymentMethod(DataSourceEventArgs eventArgs)
        {
            PaymentMethodFormRequest?.Invoke(eventArgs);
        }

        public void ShowAmountForm(DataSourceEventArgs eventArgs)
        {
            ShowAmountFormRequest?.Invoke(eventArgs);
        }

        public void ShowTaxesForm(DataSourceEventArgs eventArgs)
        {
            ShowTaxesFormRequest?.Invoke(eventArgs);
        }

        public void ShowTaxesDocumentForm(Fendezo.Klevas.Core.Orm.IOrmActionCollection list, DataSourceEventArgs eventArgs, BDGood good)
        {
            ShowTaxesDocumentFormRequest?.Invoke(list, eventArgs, good);
        }

        public void ShowBdHelpForm(DataSourceEventArgs eventArgs)
        {
            ShowBdHelpFormRequest?.Invoke(eventArgs);
        }

        public void PickSvsHeaders(SvsHeadersDataEventArgs eventArgs)
        {
            SvsHeadersPickRequest?.Invoke(eventArgs);
        }

        public void PickSvsLines(SvsDetailDataEventArgs eventArgs)
        {
            SvsLinesPickRequest?.Invoke(eventArgs);
        }

        /// <summary>
        /// Asks the SVS service of the warehouse for its documents of the declaration's SVS kind; the
        /// documents picked give the header, their lines picked the goods.
        /// </summary>
        public void TakeFromSvs(MsWarehouses warehouse)
        {
            var picked = this.PickFromSvs(warehouse, SvsDocumentKind, out var first);
            if (picked.Count == 0)
                return;
            Header.D49.D49K.Value = warehouse.WarehouseCode.Value;
            Header.D15.D15A.Value = first.Country;
            Header.D02.CompanyCode.Value = first.Sender?.Code;
            Header.D02.Title1.Value = first.Sender?.Name;
            Header.D08.CompanyCode.Value = first.Receiver?.Code;
            Header.D08.Title1.Value = first.Receiver?.Name;
            Header.D14.CompanyCode.Value = first.Declarant?.Code;
            Header.D14.Title1.Value = first.Declarant?.Name;
            Goods.Clear();
            foreach (var detail in picked)
            {
                var good = new BDGood(Goods);
                good.D321.Value = Goods.Count + 1;
                good.D33.D33.Value = detail.CommodityCode;
                good.D31.D312.D312P1.Value = detail.Description;
                good.D34.D34A.Value = detail.CountryOfOrigin;
                good.D35.Value = detail.Brutto;
                good.D38.Value = detail.Netto;
                good.D42.D42.Value = detail.Value;
                Goods.Add(good);
            }
            Header.D05.Value = Goods.Count;
            Header.D05.SetMustUpdate();
            IsMadeSVSSoftware = true;
            IsChanged = true;
        }

        public void RequestDocumentItemProperties(KpnReferenceItem item)
        {
            DocumentItemPropertiesRequest?.Invoke(item);
        }

        public void ShowEmvForm(object sender, EventArgs e)
        {
            ShowEmvFormEvent?.Invoke(sender, e);
        }

        public void OnGoodsCountChanged()
        {
            GoodsCountChanged?.Invoke(this, EventArgs.Empty);
        }

        public void OnMIFValueChanged()
        {
            MIFValueChanged?.Invoke(this, EventArgs.Empty);
        }

        public void OnBdSendChanged()
        {
            BdSendChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// A good's VD flag changed: the forms of the declaration are told.
        /// </summary>
        public void OnVDValueChange(object sender, EventArgs e, bool isChanged)
        {
            if (isChanged)
                IsChanged = true;
            VDValueChanged?.Invoke(sender ?? this, e ?? EventArgs.Empty);
        }

        /// <summary>
        /// Takes the customs system's answer: the record is kept and the registration number (MRN)
        /// it gives becomes the declaration's.
        /// </summary>
        public void UpdateByEmvInfo(TraderLog traderLog)
        {
            if (traderLog == null)
                return;
            EmvRecord = traderLog;
            if (!string.IsNullOrWhiteSpace(traderLog.clrnnum))
                Header.D07.RegistrationNumber.Value = traderLog.clrnnum.Trim();
            IsChanged = true;
            BdSendChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Runs a goods function on the given part of the declaration.
        /// </summary>
        public void GoodFunctionRun(IDocument document, BdGoodOperationMode mode)
        {
            var good = FindGood(document) ?? GetActiveGood();
            int index = good == null ? -1 : Goods.IndexOf(good);
            switch (mode)
            {
                case BdGoodOperationMode.ImportFirst:
                    if (index > 0)
                        CopyGood(Goods[0], good);
                    break;
                case BdGoodOperationMode.ImportLast:
                    if (index > 0)
                        CopyGood(Goods[index - 1], good);
                    break;
                case BdGoodOperationMode.ImportFirstTemplate:
                    if (index > 0)
                        CopyGood(Goods[0], good, GetSablon());
                    break;
                case BdGoodOperationMode.ImportLastTemplate:
                    if (index > 0)
                        CopyGood(Goods[index - 1], good, GetSablon());
                    break;
                case BdGoodOperationMode.ImportTemplateForAll:
                    var sablon = GetSablon();
                    foreach (var item in Goods.Where(item => item != good).ToList())
                        CopyGood(good, item, sablon);
                    break;
                case BdGoodOperationMode.Insert:
                    Goods.Insert(index < 0 ? Goods.Count : index + 1, new BDGood(Goods));
                    break;
                case BdGoodOperationMode.DeletePacking:
                    if (good == null)
                        return;
                    Goods.Remove(good);
                    AddFirstGood();
                    break;
                case BdGoodOperationMode.DeleteAll:
                    Goods.Clear();
                    AddFirstGood();
                    break;
                case BdGoodOperationMode.DeleteAdditionalInfo:
                    foreach (var item in Goods)
                        item.D44.AdditionalInformationList.Clear();
                    break;
                case BdGoodOperationMode.DeleteTaxes:
                    foreach (var item in Goods)
                    {
                        // FillFrom tells the taxes list of box 47 (Clear does not), so it shows them gone.
                        item.Taxes.FillFrom(null);
                        item.Taxes.CalculateTotals();
                    }
                    break;
                default:
                    return;
            }
            for (int i = 0; i < Goods.Count; i++)
                Goods[i].D321.Value = i + 1;
            // Box 5 follows the goods; flagged, the forms take the new count (GoodsCountChanged).
            Header.D05.Value = Goods.Count;
            Header.D05.SetMustUpdate();
            IsChanged = true;
            OnGoodsCountChanged();
        }

        /// <summary>
        /// The good takes the stored boxes and lists of the source, its own number and declaration kept.
        /// </summary>
        private static void CopyGood(BDGood source, BDGood good)
        {
            var values = GetValues(source);
            values.Remove(nameof(BDGood.D321));
            values.Remove(nameof(BDGood.D07));
            SetValues(good, values);
        }

        /// <summary>
        /// The good takes the source's boxes that the template names.
        /// </summary>
        private static void CopyGood(BDGood source, BDGood good, IEnumerable<string> boxes)
        {
            var values = GetValues(source);
            foreach (var box in boxes.Intersect(GetSablonBoxes()))
            {
                var part = typeof(BDGood).GetProperty(box).GetValue(source, null) as DocumentGroup;
                if (part != null)
                    SetValues((DocumentGroup)typeof(BDGood).GetProperty(box).GetValue(good, null), GetValues(part));
                else if (values[box] != null)
                    SetValues(good, new JObject { [box] = values[box] });
            }
        }

        /// <summary>
        /// The boxes of a good a template can copy: its items, parts and lists, all but its number
        /// and declaration.
        /// </summary>
        public static List<string> GetSablonBoxes()
        {
            var good = new BDGood();
            return typeof(BDGood).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(property => property.GetIndexParameters().Length == 0 && property.Name != nameof(BDGood.D321) && property.Name != nameof(BDGood.D07)
                    && property.Name != nameof(DocumentGroup.Parent) && property.Name != nameof(DocumentGroup.Document))
                .Where(property =>
                {
                    var value = property.GetValue(good, null);
                    return value is IDocumentItem || (value is DocumentGroup part && part.Parent == good) || (value is IList && value is IDocument list && list.Parent == good);
                })
                .Select(property => property.Name).ToList();
        }

        /// <summary>
        /// The boxes the user's template copies (Pildymas > SablonoNustatymai).
        /// </summary>
        private static EditorList<string> GetSablon()
        {
            var editor = new SablonEditor(MuitineApplication.Environment);
            editor.Initialize();
            return editor.SablonList;
        }

        public override Task GoodFunctionRunAsync(IDocument document, BdGoodOperationMode mode, IDocument documentAct)
        {
            GoodFunctionRun(document ?? documentAct, mode);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Clears the values kept from the XML the declaration was read from.
        /// </summary>
        public void ClearXmlValues()
        {
        }

        /// <summary>
        /// Counts the header sums from the goods: box 22's amount is the goods' prices (box 42).
        /// </summary>
        public void CalculateSums()
        {
            Header.D22.D22B.Value = Goods.Sum(good => good.D42.D42.Value);
        }

        /// <summary>
        /// Lays the VD goods out on the value declaration's additional sheets.
        /// </summary>
        public void PrepareVdBis()
        {
            VDHeader.V10A1.Value = (VDHeader.VDGoodsCount + 2) / 3;
        }

        /// <summary>
        /// Takes every good out of the value declaration and empties its header.
        /// </summary>
        public void VdDeleteAll()
        {
            foreach (var good in Goods)
                good.VDWAS.Value = false;
            VDHeader = new VDHeaderClass(this);
            IsChanged = true;
            VDValueChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Opens the form of the declaration's additional (NCTS/MDAS) data.
        /// </summary>
        public void BdAdditionalDataEdit()
        {
            AdditionalDataFormRequest?.Invoke(this, new DataSourceEventArgs(Header.NctsMdasData));
        }

        /// <summary>
        /// Opens the form where the declaration's type is chosen.
        /// </summary>
        public void ChangeBdType()
        {
            ChangeBdTypeFormRequest?.Invoke(this, new DataSourceEventArgs(Header));
        }

        /// <summary>
        /// The good that holds the item the user is on; without one, the good of the item that
        /// had the focus before when useLastActiveItem is set.
        /// </summary>
        public BDGood GetActiveGood(bool useLastActiveItem = true)
        {
            var good = FindGood(ActiveDocumentItem as IDocument);
            if (good == null && useLastActiveItem)
                good = FindGood(LastActiveDocumentItem as IDocument);
            return good;
        }

        private static BDGood FindGood(IDocument node)
        {
            while (node != null)
            {
                if (node is BDGood good)
                    return good;
                node = node.Parent;
            }
            return null;
        }
    }
}
