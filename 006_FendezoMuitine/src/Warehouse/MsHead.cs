using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic.Classification.ValiutuKursai;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Customs.Messages;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// The head of a warehouse consignment (storage or release): its warehouse, procedure,
    /// declaration and owner.
    /// </summary>
    public abstract class MsHead : WarehouseTable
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
        }

        /// <summary>
        /// Shown as the owner when the goods of the consignment have different owners.
        /// </summary>
        public static string MultipleOwnersCaption => Klevas.Lang.GetString("VARIOUS");

        public event EventHandler OnInitiateReferenceChange;

        public event EventHandler DetailsCountHasChanged;

        public event EventHandler StorageProcedureChanged;

        public event Action<DataSourceEventArgs> ChooseHomeCompanyFormRequest;

        public event Action<DataSourceEventArgs> ShowHomeCompanyRequest;

        public event Action<DataSourceEventArgs> ChooseForeignCompanyFormRequest;

        public event Action<DataSourceEventArgs> ChooseKpnCode8FormRequest;

        public event Action<DataSourceEventArgs> ChooseKpnCode10FormRequest;

        public event Action<DataSourceEventArgs> ChooseGoodsFormRequest;

        public int Id { get; set; }

        public int WarehouseId { get; set; }

        public bool HasRelatedConsignments { get; set; }

        /// <summary>
        /// Identity of the declaration the consignment was made by (its MDAS id).
        /// </summary>
        public string DeclarationId { get; set; }

        public CustomsDocumentKind DeclarationDocumentKind { get; set; }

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
        /// The warehouse of the consignment; setting it takes its id and description.
        /// </summary>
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
        /// Goods quantities of a consignment under procedure 42 are kept in kilograms.
        /// </summary>
        public bool UnitsMustBeKilograms => StorageProcedure == WarehouseProcedure.Procedure42;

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
        /// Lets the user type another number for the consignment.
        /// </summary>
        public void InitiateReferenceChange(object sender)
        {
            OnInitiateReferenceChange?.Invoke(sender ?? this, EventArgs.Empty);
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
                detail.Save();
            }
            IsConfirmed.Value = true;
            LastCorrectionTime.Value = DateTime.Now;
            Save();
        }
    }
}
