using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Messages;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.Messages;
using Fendezo.Muitine.Mdas.Messages;

namespace Fendezo.Muitine.IMdas.Hx
{
    /// <summary>
    /// An IMDAS declaration (H6/H7 import, export and exit) with the messages sent for it: the
    /// declaration itself, the attachments sent and received and the trader log record the
    /// customs gateway keeps for it.
    /// </summary>
    public class HxDocument : MuitineDocumentHead
    {
        public HxDocument()
        {
            Declaration = new DeclarationGroup(this);
            Attachment = new HxDocumentListItemList<AttachmentGroup>(this, nameof(Attachment));
            AnswerAttachment = new HxDocumentListItemList<AttachmentGroup>(this, nameof(AnswerAttachment));
            preparationDateAndTime = new DocumentItem<DateTime?>(this, nameof(preparationDateAndTime));
            answerDateTime = new DocumentItem<DateTime?>(this, nameof(answerDateTime));
            IMdasState = new DocumentItem<string>(this, nameof(IMdasState));
            Declaration.GoodsShipment.GoodsCount.ValueChanged += (sender, e) => OnGoodsCountChanged();
        }

        /// <summary>
        /// Raised when goods items were added to or removed from the declaration.
        /// </summary>
        public event EventHandler GoodsCountChanged;

        public DeclarationGroup Declaration { get; }

        /// <summary>
        /// Files sent with the message.
        /// </summary>
        public HxDocumentListItemList<AttachmentGroup> Attachment { get; }

        /// <summary>
        /// Files sent with the answer to a request of the customs.
        /// </summary>
        public HxDocumentListItemList<AttachmentGroup> AnswerAttachment { get; }

        public DocumentItem<DateTime?> preparationDateAndTime { get; }

        public DocumentItem<DateTime?> answerDateTime { get; }

        /// <summary>
        /// The state of the declaration in IMDAS, as the trader log shows it.
        /// </summary>
        public DocumentItem<string> IMdasState { get; }

        /// <summary>
        /// The trader log record of the declaration, or null when none was sent yet.
        /// </summary>
        [NotMapped]
        public TraderLog EmvRecord { get; set; }

        /// <summary>
        /// Name of the message type the declaration is sent as.
        /// </summary>
        [NotMapped]
        public string CustomsMessageType { get; set; }

        [NotMapped]
        public CustomsDocumentKind SubKind { get; set; }

        /// <summary>
        /// The declaration goes to IMDAS (not to the other customs system).
        /// </summary>
        [NotMapped]
        public bool IsIMdas { get; set; }

        /// <summary>
        /// The message being filled or sent.
        /// </summary>
        [NotMapped]
        public CustomsMessageNumber CurrentMessage { get; set; }

        /// <summary>
        /// The customs message an answer is filled from (the request of message 70).
        /// </summary>
        [NotMapped]
        public ICustomsMessage RequestMessage { get; private set; }

        /// <summary>
        /// The user the declaration belongs to.
        /// </summary>
        [NotMapped]
        public string Owner { get; private set; }

        /// <summary>
        /// The MRN, else the LRN, else (not yet sent) the declaration's key in the archive.
        /// </summary>
        public override string RegistrationNumber => !string.IsNullOrEmpty(Declaration.mrn.Value) ? Declaration.mrn.Value
            : !string.IsNullOrEmpty(Declaration.lrn.Value) || ArchiveId == 0 ? Declaration.lrn.Value : ArchiveId.ToString();

        /// <summary>
        /// The declaration's key in the archive (hxarch1.id); 0 while it is not archived.
        /// </summary>
        [NotMapped]
        public int ArchiveId { get; private set; }

        public override string IdentityString => ArchiveId != 0 ? ArchiveId.ToString() : base.IdentityString;

        /// <summary>
        /// A new declaration; one opened from the trader log (location EXT, identity ilogid)
        /// takes the record's LRN, MRN and state; one of a PPM exchange file reads the file; one opened
        /// from the archive reads hxarch1/hxarch2.
        /// </summary>
        protected override bool LoadData(MuitineDocumentEditArgs editArgs)
        {
            EnvironmentCore = MuitineApplication.Environment;
            if (editArgs?.Identity != null && editArgs.DocumentLocation == MuitineDocumentLocation.EXT)
            {
                var filter = new Expression().Eq(nameof(TraderLog.ilogid), editArgs.Identity);
                EmvRecord = OrmEntityRowCore.CreateRecord<TraderLog>(MuitineApplication.Environment, filter);
                if (EmvRecord != null)
                {
                    Declaration.lrn.Value = EmvRecord.clrnnum;
                    Declaration.mrn.Value = EmvRecord.cmrnnum;
                    IMdasState.Value = EmvRecord.cstatus;
                }
            }
            else if (editArgs?.Mode == DocumentEngineMode.MDF && editArgs.PmfFile != null)
                BDDocument.SetValues(this, (Newtonsoft.Json.Linq.JObject)BdPPMFormat.ReadFile(editArgs.PmfFile)["Document"]);
            else if (editArgs?.Identity != null && editArgs.Mode != DocumentEngineMode.New)
            {
                var row = new OrmEntityRow().GetRecordByIdentity<hxarch1>(EnvironmentCore, editArgs.Identity);
                if (row == null)
                    return false;
                ReadFromArchive(row);
            }
            if (preparationDateAndTime.Value == null)
                preparationDateAndTime.Value = DateTime.Now;
            IsNewDocumentCreated = ArchiveId == 0 && EmvRecord == null;
            return true;
        }

        private void ReadFromArchive(hxarch1 row)
        {
            ArchiveId = row.id;
            // The archives open their rows as Hx1: the row tells H6 from H7.
            if (EditArgs != null && Enum.TryParse(row.declarationType, out MuitineDocumentType kind))
                EditArgs.DocumentKind = kind;
            Declaration.lrn.Value = row.lrn;
            Declaration.mrn.Value = row.mrn;
            // The IMDAS state is the one of its trader log record (sent under its LRN, else its archive number).
            EmvRecord = new OrmEntityRow().GetRecord<TraderLog>(EnvironmentCore, new Expression()
                .In(nameof(TraderLog.clrnnum), new[] { row.lrn, row.id.ToString() }).Order(nameof(TraderLog.ilogid), false));
            Declaration.GoodsShipment.referenceNumberUCR.Value = row.referenceNumberUCR;
            preparationDateAndTime.Value = row.preparationDateAndTime;
            ReadCompany(Declaration.GoodsShipment.Exporter, row.exporter_identificationNumber, row.exporter_name, row.exporter_streetAndNumber, row.exporter_city);
            ReadCompany(Declaration.Importer, row.importer_identificationNumber, row.importer_name, row.importer_streetAndNumber, row.importer_city);
            var goods = Declaration.GoodsShipment.GoodsItem;
            goods.Clear();
            foreach (var goodRow in new OrmEntityRow().GetList<hxarch2>(EnvironmentCore, new Expression().Eq(nameof(hxarch2.id), row.id).Order(nameof(hxarch2.goodsItemNumber))))
            {
                var good = goods.AddNew();
                good.goodsItemNumber.Value = goodRow.goodsItemNumber.ToString();
                good.referenceNumberUCR.Value = goodRow.referenceNumberUCR;
                good.supplementaryUnits.Value = goodRow.supplementaryUnits;
                good.grossMass.Value = goodRow.grossMass;
                good.netMass.Value = goodRow.netMass;
                good.descriptionOfGoods.Value = goodRow.descriptionOfGoods;
                good.CommodityCode.calculateKpnCode.Value = goodRow.commodityCode;
                good.Exporter.EoriNo.Value = goodRow.exporter_identificationNumber;
                good.Exporter.Title1.Value = goodRow.exporter_name;
                good.IsNew = false;
            }
            // The rest of its boxes, lists and goods (kept whole, as its PPM file keeps them).
            BDDocument.SetValues(this, row.duomenys);
            IMdasState.Value = EmvRecord?.cstatus;
            Declaration.GoodsShipment.GoodsCount.Value = goods.Count;
            IsNew = false;
            ResetIsChanged();
        }

        private static void ReadCompany(HxCompanyGroup company, string identificationNumber, string name, string street, string city)
        {
            company.EoriNo.Value = identificationNumber;
            company.Title1.Value = name;
            company.Street.Value = street;
            company.City.Value = city;
        }

        /// <summary>
        /// Writes the declaration into the archive: hxarch1 with its goods items in hxarch2; a new
        /// one gets its key there.
        /// </summary>
        public override Task ToArchiveAsync()
        {
            return Task.Run(() =>
            {
                var environment = EnvironmentCore ?? MuitineApplication.Environment;
                hxarch1 row = ArchiveId == 0 ? null : new OrmEntityRow().GetRecordByIdentity<hxarch1>(environment, ArchiveId);
                if (row == null)
                    row = new hxarch1 { EnvironmentCore = environment, IsNew = true };
                row.declarationType = DocumentKind.GetCode();
                row.lrn = Declaration.lrn.Value;
                row.mrn = Declaration.mrn.Value;
                row.referenceNumberUCR = Declaration.GoodsShipment.referenceNumberUCR.Value;
                row.preparationDateAndTime = preparationDateAndTime.Value;
                var exporter = Declaration.GoodsShipment.Exporter;
                row.exporter_identificationNumber = exporter.EoriNo.Value;
                row.exporter_name = exporter.Title1.Value;
                row.exporter_streetAndNumber = exporter.Street.Value;
                row.exporter_city = exporter.City.Value;
                var importer = Declaration.Importer;
                row.importer_identificationNumber = importer.EoriNo.Value;
                row.importer_name = importer.Title1.Value;
                row.importer_streetAndNumber = importer.Street.Value;
                row.importer_city = importer.City.Value;
                row.duomenys = BDDocument.GetValues(this).ToString(Newtonsoft.Json.Formatting.None);
                row.Save();
                ArchiveId = row.id;

                var goodRows = new OrmEntityRow().GetList<hxarch2>(environment, new Expression().Eq(nameof(hxarch2.id), row.id));
                goodRows.Clear();
                int lineNo = 0;
                foreach (var good in Declaration.GoodsShipment.GoodsItem)
                {
                    goodRows.Add(new hxarch2
                    {
                        EnvironmentCore = environment,
                        IsNew = true,
                        id = row.id,
                        goodsItemNumber = ++lineNo,
                        referenceNumberUCR = good.referenceNumberUCR.Value,
                        supplementaryUnits = good.supplementaryUnits.Value,
                        grossMass = good.grossMass.Value,
                        netMass = good.netMass.Value,
                        descriptionOfGoods = good.descriptionOfGoods.Value,
                        commodityCode = good.CommodityCode.calculateKpnCode.Value,
                        exporter_identificationNumber = good.Exporter.EoriNo.Value,
                        exporter_name = good.Exporter.Title1.Value
                    });
                }
                goodRows.Save();
                IsNew = false;
                ResetIsChanged();
            });
        }

        /// <summary>
        /// LRN and MRN of the declaration, one a line, for the heading of the message forms.
        /// </summary>
        public string GetDeclarationMultilineText()
        {
            var text = new StringBuilder();
            text.AppendLine($"{Lang.GetString("LRN")}: {Declaration.lrn.Value}");
            if (!string.IsNullOrEmpty(Declaration.mrn.Value))
                text.AppendLine($"{Lang.GetString("MRN")}: {Declaration.mrn.Value}");
            return text.ToString();
        }

        /// <summary>
        /// Numbers the goods items, counts them and totals their gross mass before the declaration
        /// is checked.
        /// </summary>
        public void BeforeLogicValidate()
        {
            var number = 0;
            foreach (var item in Declaration.GoodsShipment.GoodsItem)
                item.goodsItemNumber.Value = (++number).ToString();
            if (Declaration.GoodsShipment.GoodsCount.Value != number)
                Declaration.GoodsShipment.GoodsCount.Value = number;
            Declaration.GoodsShipment.grossMass.Value = Declaration.GoodsShipment.GoodsItem.Sum(item => item.grossMass.Value);
        }

        /// <summary>
        /// The logic check (LogineKontrole) prepares the goods as a message's check does.
        /// </summary>
        public override DocumentValidationResults Validate()
        {
            BeforeLogicValidate();
            return base.Validate();
        }

        /// <summary>
        /// Fills the values the message needs that the forms do not show.
        /// </summary>
        public void FillInvisibleFields()
        {
            preparationDateAndTime.Value = DateTime.Now;
        }

        public void AssignOwner(string userName)
        {
            Owner = userName;
        }

        /// <summary>
        /// Keeps the customs' request the answer (message 70) is made for.
        /// </summary>
        public void FillFromHx60(ICustomsMessage requestMessage)
        {
            RequestMessage = requestMessage;
        }

        /// <summary>
        /// Names the message type of the current message.
        /// </summary>
        public void FillToSerializableFields()
        {
            CustomsMessageType = CurrentMessage.ToString();
        }

        /// <summary>
        /// A declaration can be invalidated once the customs gave it an MRN.
        /// </summary>
        public bool CheckInvalidationPossible()
        {
            return !string.IsNullOrEmpty(Declaration.mrn.Value);
        }

        /// <summary>
        /// Makes the goods list as long as the goods count says: new items are added at the end,
        /// items above the count are removed from the end.
        /// </summary>
        private void OnGoodsCountChanged()
        {
            var goods = Declaration.GoodsShipment.GoodsItem;
            var count = Math.Max(0, Declaration.GoodsShipment.GoodsCount.Value);
            if (goods.Count == count)
                return;
            while (goods.Count < count)
                goods.AddNew().goodsItemNumber.Value = goods.Count.ToString();
            while (goods.Count > count)
                goods.RemoveAt(goods.Count - 1);
            IsChanged = true;
            GoodsCountChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
