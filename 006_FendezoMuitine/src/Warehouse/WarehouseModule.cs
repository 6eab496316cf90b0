/*
 * Sets up the warehouse module. It installs its command factory and registers the storage and
 * release consignment heads under their customs document types. It also declares the module's
 * settings as parameters with defaults. IsActive ties the module to four licence signatures. The
 * current warehouse is kept both as a stored id parameter and as a record loaded lazily from it;
 * setting it or calling ResetWarehouse raises CurrentWarehouseChanged so dependent code can
 * refresh. PasToldKey turns a text parameter into a single key character.
 */
using Alranix.Muitine.Core.Application;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Muitine.Core;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Orm;
using muitine.server.Shared.Enums.CloudHasp;
using System;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// Muitinės sandėlio modulis.
    /// </summary>
    public class WarehouseModule : ModuleEngine
    {
        public WarehouseModule(MuitineEnvironment environment, MuitineModulesController modules) : base(environment, modules, "Warehouse")
        {
            // The factory is stored in the base property, and the Factory property below returns
            // it as its own type.
            base.Factory = new Fendezo.Muitine.TraderRegister.WarehouseModuleFactory(modules);
            // The stock ledger opens a line's consignment by its reference as PurposeReject.
            MuitineDocumentTypeExtension.Register(typeof(MsStorageHead), typeof(MsStorageHead), MuitineDocumentType.MsStorageHead, MuitineDocumentType.StorageDocument, MuitineDocumentType.StorageControlBD, MuitineDocumentType.PurposeReject);
            // MsReleaseHead is registered the same way, for its own list of document types.
            MuitineDocumentTypeExtension.Register(typeof(MsReleaseHead), typeof(MsReleaseHead), MuitineDocumentType.MsReleaseHead, MuitineDocumentType.ReleaseDocument, MuitineDocumentType.AibesRelease, MuitineDocumentType.VZM, MuitineDocumentType.ReleaseControlBD);
            // Each parameter is created under its property's name, with the default used when no
            // value is stored, so renaming a property changes which stored setting it reads.
            _L311IsMSPK = Parameter(nameof(_L311IsMSPK), 0);
            _LSsameAsWhOwner = Parameter(nameof(_LSsameAsWhOwner), false);
            _MS_ProcDefault = Parameter(nameof(_MS_ProcDefault), 0);
            _MSPKIsL311 = Parameter(nameof(_MSPKIsL311), 0);
            _MSval_iv = Parameter(nameof(_MSval_iv), 0);
            _MSval_kod = Parameter(nameof(_MSval_kod), "");
            _MSval_viv = Parameter(nameof(_MSval_viv), 0);
            _MSZymSpPrKrt = Parameter(nameof(_MSZymSpPrKrt), 0);
            _Summary = Parameter(nameof(_Summary), false);
            AutoCreateAfter29 = Parameter(nameof(AutoCreateAfter29), false);
            CanChangeReleaseDetailsSequence = Parameter(nameof(CanChangeReleaseDetailsSequence), false);
            CanReleaseOneDetailMultipleTimes = Parameter(nameof(CanReleaseOneDetailMultipleTimes), false);
            CurrentWarehouseId = Parameter(nameof(CurrentWarehouseId), "");
            DepartmentName = Parameter(nameof(DepartmentName), "");
            ExportReportsFolder = Parameter(nameof(ExportReportsFolder), "");
            GroupByWhenCreatingBdFromReleaseWh = Parameter(nameof(GroupByWhenCreatingBdFromReleaseWh), 0);
            GroupGoodsFromSvsShablon = Parameter(nameof(GroupGoodsFromSvsShablon), false);
            RecalculateReleaseValuesByAddMeasUnits = Parameter(nameof(RecalculateReleaseValuesByAddMeasUnits), false);
            RegionCode = Parameter(nameof(RegionCode), "");
            RESTRICTION_CONTROL_ACTIVE = Parameter(nameof(RESTRICTION_CONTROL_ACTIVE), false);
            TERM_CONTROL_ACTIVE = Parameter(nameof(TERM_CONTROL_ACTIVE), false);
            WARN_BEFORE_TERM_ENDS_DAYS = Parameter(nameof(WARN_BEFORE_TERM_ENDS_DAYS), 0);
            // This one is stored under PasToldKey, the public property's name, not the field's
            // name.
            pasToldKey = Parameter("PasToldKey", "");
        }

        /// <summary>
        /// The module is active by licence alone, through the four signatures given to IsLicensed.
        /// </summary>
        public override bool IsActive => IsLicensed(Signatures.SandelisAll, Signatures.Sandelis, Signatures.LaisvojoSandelioPrekes, Signatures.LaisvaiCirkuliuojanciosPrekes);

        public ParameterEngineCore<int> _L311IsMSPK { get; }
        public ParameterEngineCore<bool> _LSsameAsWhOwner { get; }
        public ParameterEngineCore<int> _MS_ProcDefault { get; }
        public ParameterEngineCore<int> _MSPKIsL311 { get; }
        public ParameterEngineCore<int> _MSval_iv { get; }
        public ParameterEngineCore<string> _MSval_kod { get; }
        public ParameterEngineCore<int> _MSval_viv { get; }
        public ParameterEngineCore<int> _MSZymSpPrKrt { get; }
        public ParameterEngineCore<bool> _Summary { get; }
        public ParameterEngineCore<bool> AutoCreateAfter29 { get; }
        public ParameterEngineCore<bool> CanChangeReleaseDetailsSequence { get; }
        public ParameterEngineCore<bool> CanReleaseOneDetailMultipleTimes { get; }
        public ParameterEngineCore<string> CurrentWarehouseId { get; }
        public ParameterEngineCore<string> DepartmentName { get; }
        public ParameterEngineCore<string> ExportReportsFolder { get; }
        public ParameterEngineCore<int> GroupByWhenCreatingBdFromReleaseWh { get; }
        public ParameterEngineCore<bool> GroupGoodsFromSvsShablon { get; }
        public ParameterEngineCore<bool> RecalculateReleaseValuesByAddMeasUnits { get; }
        public ParameterEngineCore<string> RegionCode { get; }
        public ParameterEngineCore<bool> RESTRICTION_CONTROL_ACTIVE { get; }
        public ParameterEngineCore<bool> TERM_CONTROL_ACTIVE { get; }
        public ParameterEngineCore<int> WARN_BEFORE_TERM_ENDS_DAYS { get; }

        /// <summary>
        /// The warehouse module's commands.
        /// </summary>
        public new Fendezo.Muitine.TraderRegister.WarehouseModuleFactory Factory => (Fendezo.Muitine.TraderRegister.WarehouseModuleFactory)base.Factory;

        /// <summary>
        /// Cached record for CurrentWarehouse, meaningful only while isCurrentWarehouseLoaded is
        /// true.
        /// </summary>
        private MsWarehouses currentWarehouse;
        /// <summary>
        /// False means the next get reads the record again from CurrentWarehouseId.
        /// </summary>
        private bool isCurrentWarehouseLoaded;
        private readonly ParameterEngineCore<string> pasToldKey;

        public event EventHandler CurrentWarehouseChanged;

        /// <summary>
        /// The warehouse the user works in (CurrentWarehouseId), read from the database when first
        /// asked for.
        /// </summary>
        public MsWarehouses CurrentWarehouse
        {
            get
            {
                if (!isCurrentWarehouseLoaded)
                {
                    // The flag is set before the query, so a blank id or a missing record is not
                    // looked up again. Null is returned until ResetWarehouse runs or the setter is
                    // used.
                    isCurrentWarehouseLoaded = true;
                    var id = CurrentWarehouseId.Value;
                    currentWarehouse = string.IsNullOrWhiteSpace(id) ? null :
                        new OrmEntityRow().GetRecord<MsWarehouses>(MuitineEnvironment, new Expression().Eq("Id", id));
                }
                return currentWarehouse;
            }
            set
            {
                currentWarehouse = value;
                isCurrentWarehouseLoaded = true;
                // The id is written back into the parameter, empty for null, so a later
                // ResetWarehouse reads the same warehouse.
                CurrentWarehouseId.Value = value == null ? "" : Convert.ToString(value.Id);
                // Listeners are told of every assignment, even when the same warehouse is set
                // again.
                CurrentWarehouseChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Reads the current warehouse again, after its parameter changed.
        /// </summary>
        public void ResetWarehouse()
        {
            // Clearing the flag defers the read to the next get of CurrentWarehouse. The event is
            // raised now, before that read.
            isCurrentWarehouseLoaded = false;
            currentWarehouse = null;
            CurrentWarehouseChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Key of the duty calculation button; none when its parameter is empty.
        /// </summary>
        public char PasToldKey => string.IsNullOrEmpty(pasToldKey.Value) ? '\0' : pasToldKey.Value[0];
    }
}
