using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic.Classification.ValiutuKursai;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.Messages;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// The head of a warehouse consignment (storage or release): its warehouse, procedure,
    /// declaration and owner.
    /// </summary>
    public abstract class MsHead : WarehouseTable, ISVSDataHolder
    {
        private WarehouseProcedure storageProcedure;
        private MsWarehouses warehouse;

        public MsHead()
        {
            DeclarationMrn = new DocumentItem<string>(this, nameof(DeclarationMrn));
            GoodsCount = new DocumentItem<int>(this, nameof(GoodsCount));
            Currency = new DocumentReferenceItem<string>(typeof(valiuta), "kodas", this, nameof(Currency));
            Reference = new DocumentItem<string>(this, nameof(Reference));
            ConsignmentDate = new DocumentItem<DateTime>(this, nameof(ConsignmentDate));
            WarehouseDescription = new DocumentItem<string>(this, nameof(WarehouseDescription));
            IsSimplified = new DocumentItem<bool>(this, nameof(IsSimplified));
            VariousOwners = new DocumentItem<bool>(this, nameof(VariousOwners));
            DeclarationLrn = new DocumentItem<string>(this, nameof(DeclarationLrn));
            DeclarationCode = new DocumentReferenceItem<string>(null, null, this, nameof(DeclarationCode));
            DeclarationCodeLt = new DocumentItem<string>(this, nameof(DeclarationCodeLt));
            DeclarationDate = new DocumentItem<DateTime>(this, nameof(DeclarationDate));
            ProcedureRequested = new DocumentReferenceItem<string>(null, null, this, nameof(ProcedureRequested));
            PreviousProcedure = new DocumentReferenceItem<string>(null, null, this, nameof(PreviousProcedure));
            LastCorrectionTime = new DocumentItem<DateTime>(this, nameof(LastCorrectionTime));
            GoodsCount.ValueChanged += (sender, e) => DetailsCountHasChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Shown as the owner when the goods of the consignment have different owners.
        /// </summary>
        public static string MultipleOwnersCaption => Klevas.Lang.GetString("VARIOUS");

        /// <summary>
        /// Colour of the lists' rows whose consignment is not confirmed (made) yet.
        /// </summary>
        public static Color NotConfirmedColor => Color.Red;

        /// <summary>
        /// Colour of the lists' rows whose goods are all released.
        /// </summary>
        public static Color ReleasedColor => Color.Green;

        public event EventHandler OnInitiateReferenceChange;

        public event EventHandler DetailsCountHasChanged;

        public event EventHandler StorageProcedureChanged;

        public event Action<DataSourceEventArgs> ShowHomeCompanyRequest;

        public event Action<DataSourceEventArgs> ChooseKpnCode8FormRequest;

        public event Action<DataSourceEventArgs> ChooseKpnCode10FormRequest;

        public event Action<DataSourceEventArgs> ChooseGoodsFormRequest;

        public event Action<SvsHeadersDataEventArgs> SvsHeadersPickRequest;

        public event Action<SvsDetailDataEventArgs> SvsLinesPickRequest;

        public int Id { get; set; }

        public int WarehouseId { get; set; }

        public bool HasRelatedConsignments { get; set; }

        public DateTime ConfirmDate { get; set; }

        /// <summary>
        /// The consignment's state (a WarehouseState number), the lists' STATE column.
        /// </summary>
        public string State { get; set; }

        /// <summary>
        /// Identity of the declaration the consignment was made by (its MDAS id).
        /// </summary>
        public string DeclarationId { get; set; }

        public CustomsDocumentKind DeclarationDocumentKind { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public WarehouseProcedure StorageProcedure
        {
            get { return storageProcedure; }
            set
            {
                if (storageProcedure == value)
                    return;
                storageProcedure = value;
                IsChanged = true;
                StorageProcedureChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// StorageProcedure as its table keeps it.
        /// </summary>
        public int StorageProcedureCode
        {
            get { return (int)StorageProcedure; }
            set { StorageProcedure = (WarehouseProcedure)value; }
        }

        /// <summary>
        /// The warehouse of the consignment; setting it takes its id and description.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public MsWarehouses Warehouse
        {
            get
            {
                if (warehouse == null && WarehouseId != 0)
                    warehouse = MsWarehouses.Cache?.FirstOrDefault(item => item.Id == WarehouseId);
                return warehouse;
            }
            set
            {
                warehouse = value;
                WarehouseId = value?.Id ?? 0;
                WarehouseDescription.Value = value?.ToPrefix();
            }
        }

        /// <summary>
        /// The goods quantities of the consignment are kept in kilograms (the unit is locked).
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public bool UnitsMustBeKilograms { get; set; }

        public DocumentItem<string> DeclarationMrn { get; }

        public DocumentItem<int> GoodsCount { get; }

        public DocumentReferenceItem<string> Currency { get; }

        public DocumentItem<string> Reference { get; }

        public DocumentItem<DateTime> ConsignmentDate { get; }

        public DocumentItem<string> WarehouseDescription { get; }

        public DocumentItem<bool> IsSimplified { get; }

        public DocumentItem<bool> VariousOwners { get; }

        public DocumentItem<string> DeclarationLrn { get; }

        public DocumentReferenceItem<string> DeclarationCode { get; }

        public DocumentItem<string> DeclarationCodeLt { get; }

        public DocumentItem<DateTime> DeclarationDate { get; }

        public DocumentReferenceItem<string> ProcedureRequested { get; }

        public DocumentReferenceItem<string> PreviousProcedure { get; }

        public DocumentItem<DateTime> LastCorrectionTime { get; }

        /// <summary>
        /// The goods lines of the consignment as its table holds them.
        /// </summary>
        protected abstract IEnumerable<MsDetail> GetDetails();

        /// <summary>
        /// Reads the head as WarehouseTable does and counts its goods lines.
        /// </summary>
        protected override bool LoadData(MuitineDocumentEditArgs editArgs)
        {
            if (!base.LoadData(editArgs))
                return false;
            GoodsCount.Value = GetDetails().Count();
            return true;
        }

        /// <summary>
        /// Writes the head with the count of its goods lines; a head given no number takes the
        /// number it is stored under.
        /// </summary>
        public override void UpdateDatabase()
        {
            if (!IsDeleted)
                GoodsCount.Value = GetDetails().Count();
            base.UpdateDatabase();
            if (IsDeleted || !string.IsNullOrWhiteSpace(Reference.Value))
                return;
            Reference.Value = Id.ToString();
            base.UpdateDatabase();
        }

        /// <summary>
        /// A new consignment is made in the current warehouse, under its procedure.
        /// </summary>
        protected override void SetNewDocumentValues()
        {
            base.SetNewDocumentValues();
            var warehouse = MuitineApplication.Environment?.WarehouseModule?.CurrentWarehouse;
            if (warehouse == null)
                return;
            Warehouse = warehouse;
            StorageProcedure = warehouse.StorageProcedure;
        }

        /// <summary>
        /// Lets the user type another number for the consignment.
        /// </summary>
        public void InitiateReferenceChange(object sender)
        {
            OnInitiateReferenceChange?.Invoke(sender ?? this, EventArgs.Empty);
        }

        /// <summary>
        /// Asks the forms for the 8 digit goods code picker.
        /// </summary>
        public void ChooseKpnCode8(DataSourceEventArgs eventArgs)
        {
            ChooseKpnCode8FormRequest?.Invoke(eventArgs);
        }

        /// <summary>
        /// Asks the forms for the 10 digit goods code picker.
        /// </summary>
        public void ChooseKpnCode10(DataSourceEventArgs eventArgs)
        {
            ChooseKpnCode10FormRequest?.Invoke(eventArgs);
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
        /// All goods lines have the owner of the head (or there are none).
        /// </summary>
        public bool IsOneOwnerForAllGoods()
        {
            return !DetailWithDifferentThanHeaderOwnerExists();
        }

        public bool DetailWithDifferentThanHeaderOwnerExists()
        {
            return GetDetails().Any(item => !string.Equals(item.OwnerCode ?? "", OwnerCode ?? "", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Writes the head's keys (id, warehouse, owner) into its goods lines.
        /// </summary>
        public void UpdateReferencesKeys()
        {
            foreach (var detail in GetDetails())
            {
                detail.HeadId = Id;
                if (!VariousOwners.Value)
                    detail.OwnerCode = OwnerCode;
                detail.Save();
            }
        }

        /// <summary>
        /// Confirms the consignment with all its goods lines.
        /// </summary>
        public void ConfirmConsignment()
        {
            foreach (var detail in GetDetails())
            {
                detail.IsConfirmed.Value = true;
                detail.Confirm();
                detail.Save();
            }
            IsConfirmed.Value = true;
            ConfirmDate = DateTime.Now;
            LastCorrectionTime.Value = DateTime.Now;
            Save();
        }
    }
}
