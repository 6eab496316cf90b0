using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.Bd;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// A consignment brought into the warehouse.
    /// </summary>
    public class MsStorageHead : MsHead
    {
        public MsStorageHead()
        {
            CustomsMessageTime = new DocumentItem<DateTime>(this, nameof(CustomsMessageTime));
            ExporterOfGoods = new WarehouseCompany(this, nameof(ExporterOfGoods));
            Documents = new DocumentCollection<MsStorageDocuments>(this, nameof(Documents));
        }

        public string DocumentsText { get; set; }

        public bool IsMadeSVSSoftware { get; set; }

        /// <summary>
        /// Name of the owner of the consignment, as its owner's company holds it.
        /// </summary>
        public string OwnerName
        {
            get { return OwnerOfConsignment.Title1.Value; }
            set { OwnerOfConsignment.Title1.Value = value; }
        }

        /// <summary>
        /// Every good of the consignment has been released.
        /// </summary>
        public bool FullyReleased { get; set; }

        /// <summary>
        /// When the customs were told of the consignment.
        /// </summary>
        public DocumentItem<DateTime> CustomsMessageTime { get; }

        public WarehouseCompany ExporterOfGoods { get; }

        /// <summary>
        /// The documents the consignment came with.
        /// </summary>
        public DocumentCollection<MsStorageDocuments> Documents { get; }

        /// <summary>
        /// A new goods line of the consignment, numbered after the last one.
        /// </summary>
        public MsStorageDetail CreateNewDetailRecord()
        {
            var detail = OrmEntityRowCore.CreateRecordByIdentity<MsStorageDetail>(MuitineApplication.Environment, null);
            detail.HeadId = Id;
            detail.Header = this;
            detail.OwnerCode = OwnerCode;
            detail.SequenceNumber.Value = GetDetails().Select(item => item.SequenceNumber.Value).DefaultIfEmpty(0).Max() + 1;
            return detail;
        }

        /// <summary>
        /// The warning of the warehouse's guarantee, or null when there is none.
        /// </summary>
        public string GetGuaranteeAlert()
        {
            if (Warehouse == null || !Warehouse.IsGuaranteeCheck.Value)
                return null;
            return Warehouse.GetGuaranteeInfo().Warning;
        }

        /// <summary>
        /// A consignment made by SVS (Dokumentas > Naujas > NewStorageConsignment > PagalSVS) takes
        /// the SVS lines picked as its goods lines.
        /// </summary>
        protected override bool LoadData(MuitineDocumentEditArgs editArgs)
        {
            if (!base.LoadData(editArgs))
                return false;
            if (editArgs.Identity == null && !IsSilentMode && editArgs.DocumentKind == MuitineDocumentType.StorageControlBD)
                TakeFromSvs(Warehouse);
            return true;
        }

        /// <summary>
        /// The SVS lines picked from the service of the warehouse become the consignment's goods
        /// lines; the consignment is stored with them.
        /// </summary>
        public void TakeFromSvs(MsWarehouses warehouse)
        {
            var picked = this.PickFromSvs(warehouse, "", out var first);
            if (picked.Count == 0)
                return;
            IsMadeSVSSoftware = true;
            Save();
            foreach (var line in picked)
            {
                var detail = CreateNewDetailRecord();
                detail.CommodityCode.Value = line.CommodityCode;
                detail.Description.Value = line.Description;
                detail.CountryOfOrigin.Value = line.CountryOfOrigin;
                detail.Amount = line.MainQuantity?.Amount ?? 0;
                detail.Unit = line.MainQuantity?.Unit;
                detail.Brutto = line.Brutto;
                detail.Netto = line.Netto;
                detail.Total.Value.Value = line.Value;
                detail.Save();
            }
            GoodsCount.Value = picked.Count;
        }

        protected override IEnumerable<MsDetail> GetDetails()
        {
            if (Id == 0 || MuitineApplication.Environment?.Database == null)
                return Enumerable.Empty<MsDetail>();
            return new OrmEntityRow().GetList<MsStorageDetail>(MuitineApplication.Environment, new Expression().Eq(nameof(MsDetail.HeadId), Id));
        }
    }
}
