using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Warehouse.Print;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// A warehouse of the user: its customs code, procedure, guarantee and SVS connection.
    /// </summary>
    public class MsWarehouses : ClassificationOrmEntityRow
    {
        private static List<MsWarehouses> cache;

        public MsWarehouses()
        {
            IsActive = new DocumentItem<bool>(null, nameof(IsActive));
            IsGuaranteeCheck = new DocumentItem<bool>(null, nameof(IsGuaranteeCheck));
            WarehouseCode = new DocumentReferenceItem<string>(typeof(Basic.Classification.MuitinesSandeliai.sandel), "kodas", null, nameof(WarehouseCode));
            PermissionNo = new DocumentItem<string>(null, nameof(PermissionNo));
            Code = new DocumentItem<string>(null, nameof(Code));
            Eori = new DocumentItem<string>(null, nameof(Eori));
            Name = new DocumentItem<string>(null, nameof(Name));
            Address = new DocumentItem<string>(null, nameof(Address));
            StoragePlace = new DocumentItem<string>(null, nameof(StoragePlace));
            HeadPerson = new DocumentItem<string>(null, nameof(HeadPerson));
            ResponsiblePerson = new DocumentItem<string>(null, nameof(ResponsiblePerson));
            GuaranteeSum = new DocumentItem<decimal>(null, nameof(GuaranteeSum));
            GuaranteeUseStartSum = new DocumentItem<decimal>(null, nameof(GuaranteeUseStartSum));
            GuaranteeUseStartDate = new DocumentItem<DateTime>(null, nameof(GuaranteeUseStartDate));
            GuaranteeUseCurrentSum = new DocumentItem<decimal>(null, nameof(GuaranteeUseCurrentSum));
            IsGuaranteeAlert = new DocumentItem<bool>(null, nameof(IsGuaranteeAlert));
            GuaranteeAlertSum = new DocumentItem<decimal>(null, nameof(GuaranteeAlertSum));
            IsSVSWarehouse = new DocumentItem<bool>(null, nameof(IsSVSWarehouse));
            SVSHost = new DocumentItem<string>(null, nameof(SVSHost));
            SVSPort = new DocumentItem<int>(null, nameof(SVSPort));
            SVSDatabase = new DocumentItem<string>(null, nameof(SVSDatabase));
            SVSUserName = new DocumentItem<string>(null, nameof(SVSUserName));
            SVSUserPasword = new DocumentItem<string>(null, nameof(SVSUserPasword));
            SVSSplitContainer = new DocumentItem<bool>(null, nameof(SVSSplitContainer));
            SVSDeclarantFromUserDB = new DocumentItem<bool>(null, nameof(SVSDeclarantFromUserDB));
            WarehouseType = new DocumentReferenceItem<string>(typeof(Basic.Classification.MuitinesSandeliai.sanzenkl), "kodas", null, nameof(WarehouseType));
        }

        public int Id { get; set; }

        /// <summary>
        /// The old program's warehouse folder the warehouse was imported from.
        /// </summary>
        public string olddataname { get; set; }

        public WarehouseProcedure StorageProcedure { get; set; }

        public DocumentItem<bool> IsActive { get; }

        public DocumentItem<bool> IsGuaranteeCheck { get; }

        /// <summary>
        /// Customs code of the warehouse.
        /// </summary>
        public DocumentReferenceItem<string> WarehouseCode { get; }

        public DocumentItem<string> PermissionNo { get; }

        public DocumentItem<string> Code { get; }

        public DocumentItem<string> Eori { get; }

        public DocumentItem<string> Name { get; }

        public DocumentItem<string> Address { get; }

        public DocumentItem<string> StoragePlace { get; }

        public DocumentItem<string> HeadPerson { get; }

        public DocumentItem<string> ResponsiblePerson { get; }

        public DocumentItem<decimal> GuaranteeSum { get; }

        public DocumentItem<decimal> GuaranteeUseStartSum { get; }

        public DocumentItem<DateTime> GuaranteeUseStartDate { get; }

        public DocumentItem<decimal> GuaranteeUseCurrentSum { get; }

        public DocumentItem<bool> IsGuaranteeAlert { get; }

        public DocumentItem<decimal> GuaranteeAlertSum { get; }

        public DocumentItem<bool> IsSVSWarehouse { get; }

        public DocumentItem<string> SVSHost { get; }

        public DocumentItem<int> SVSPort { get; }

        public DocumentItem<string> SVSDatabase { get; }

        public DocumentItem<string> SVSUserName { get; }

        public DocumentItem<string> SVSUserPasword { get; }

        public DocumentItem<bool> SVSSplitContainer { get; }

        public DocumentItem<bool> SVSDeclarantFromUserDB { get; }

        public DocumentReferenceItem<string> WarehouseType { get; }

        /// <summary>
        /// The warehouses of the database, read once and kept until ClearCache.
        /// </summary>
        public static List<MsWarehouses> Cache
        {
            get
            {
                if (cache == null && MuitineApplication.Environment?.Database != null)
                    cache = new OrmEntityRow().GetList<MsWarehouses>(MuitineApplication.Environment, new Expression()).ToList();
                return cache;
            }
        }

        public static void ClearCache()
        {
            cache = null;
        }

        /// <summary>
        /// The warehouses to choose from: the id with the code and name.
        /// </summary>
        public static IEnumerable<EnumerationItem> GetEnumeration()
        {
            return (Cache ?? new List<MsWarehouses>()).Select(item => new EnumerationItem(item.Id, key => item.ToPrefix()));
        }

        /// <summary>
        /// Code and name of the warehouse as the lists show it above their rows.
        /// </summary>
        public string ToPrefix()
        {
            return $"{WarehouseCode.Value} {Name.Value}".Trim();
        }

        /// <summary>
        /// The guarantee of the warehouse as it is used now.
        /// </summary>
        public MsGuaranteeInfo GetGuaranteeInfo()
        {
            var info = new MsGuaranteeInfo
            {
                Total = GuaranteeSum.Value,
                Used = GuaranteeUseCurrentSum.Value
            };
            info.Balance = info.Total - info.Used;
            info.MaxUsed = info.Used;
            if (IsGuaranteeAlert.Value && info.Balance < GuaranteeAlertSum.Value)
                info.Warning = Klevas.Lang.GetString("GuaranteeAlert", info.Balance);
            return info;
        }

        /// <summary>
        /// Calculates the guarantee used now and keeps it in GuaranteeUseCurrentSum.
        /// </summary>
        public static void RunGuaranteeCurrentSumUpdate(MsWarehouses warehouse)
        {
            if (warehouse == null || !warehouse.IsGuaranteeCheck.Value)
                return;
            var calculator = new MsGuarantiesCalculator(MuitineApplication.Environment)
            {
                Warehouse = warehouse,
                Mode = MsGuarantiesCalculatorMode.CurrentOnly,
                Date = DateTime.Now
            };
            calculator.Run();
            if (calculator.Result == null)
                return;
            warehouse.GuaranteeUseCurrentSum.Value = calculator.Result.Used;
            warehouse.Save();
        }
    }
}
