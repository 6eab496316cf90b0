/*
 * Supplies the edit controls for one WarehouseRestriction row in the row editor.
 * InitializeControls registers a Lazy factory for each control, and the public properties build a
 * control on first read. GetControlByDataSource lets the base controller find a control by the
 * data-source name of its column. The names matched there are the same names each factory binds
 * to, so a column and its editor stay paired.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.ComboBoxControl;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Warehouse.ForbiddenItems;
using Fendezo.Muitine.Warehouse;
using System;
using System.Linq;
using System.Text;

namespace Fendezo.Muitine.Basic.UserDB
{
    public class WarehouseRestrictionItemsListUiModelController : MuitineUiModelController<WarehouseRestriction>
    {
        public WarehouseRestrictionItemsListUiModelController()
        {
        }
        public WarehouseRestrictionItemsListUiModelController(Factory factory, IOrmDataRow dataEngine) : base(factory, dataEngine)
        {
        }

        #region controls

        /// <summary>
        /// Each field stays null until InitializeControls runs, so the properties below must not be
        /// read before then. After that, Lazy runs each factory at most once per controller, so
        /// every read returns the same control instance.
        /// </summary>
        private Lazy<UiModelControl> fromGoodsCodeTextBox;
        private Lazy<UiModelControl> toGoodsCodeTextBox;
        private Lazy<UiModelControl> warehouseProcedureComboBox;
        private Lazy<UiModelControl> restrictionItemsNameTextBox;
        private Lazy<UiModelControl> restrictionItemsWarehouseCodeTextBox;
        private Lazy<UiModelControl> maxStoredDayTextBox;
        private Lazy<UiModelControl> notifyDayBeforeTextBox;
        #endregion
        #region properties
        public UiModelControl FromGoodsCodeTextBox => fromGoodsCodeTextBox.Value;
        public UiModelControl ToGoodsCodeTextBox => toGoodsCodeTextBox.Value;
        public UiModelControl WarehouseProcedureComboBox => warehouseProcedureComboBox.Value;
        public UiModelControl RestrictionItemsNameTextBox => restrictionItemsNameTextBox.Value;

        public UiModelControl RestrictionItemsWarehouseCodeTextBox => restrictionItemsWarehouseCodeTextBox.Value;
        public UiModelControl MaxStoredDayTextBox => maxStoredDayTextBox.Value;
        public UiModelControl NotifyDayBeforeTextBox => notifyDayBeforeTextBox.Value;

        #endregion
        #region methods
        /// <summary>
        /// Names are compared ignoring case, so "fromcode" and "FromCode" both return
        /// FromGoodsCodeTextBox. Reading the property here is what first builds that control. Any
        /// name not listed yields null.
        /// </summary>
        protected override IUiModelControl GetControlByDataSource(string dataSource)
        {
            if (dataSource.Equals("FromCode", StringComparison.OrdinalIgnoreCase))
                return FromGoodsCodeTextBox;
            else if (dataSource.Equals("ToCode", StringComparison.OrdinalIgnoreCase))
                return ToGoodsCodeTextBox;
            else if (dataSource.Equals("WarehouseProcedure", StringComparison.OrdinalIgnoreCase))
                return WarehouseProcedureComboBox;
            else if (dataSource.Equals("Name", StringComparison.OrdinalIgnoreCase))
                return RestrictionItemsNameTextBox;
            else if (dataSource.Equals("WarehouseCode", StringComparison.OrdinalIgnoreCase))
                return RestrictionItemsWarehouseCodeTextBox;
            else if (dataSource.Equals("StorageDayLimit", StringComparison.OrdinalIgnoreCase))
                return MaxStoredDayTextBox;
            else if (dataSource.Equals("WarnAfterDays", StringComparison.OrdinalIgnoreCase))
                return NotifyDayBeforeTextBox;

            return null;
        }
        protected override void InitializeControls()
        {
            // Base initialization runs first. The factories below are only stored, not executed,
            // so no control is created in this method.
            base.InitializeControls();

            fromGoodsCodeTextBox = new Lazy<UiModelControl>(() => GetFormattedTextBox("FromCode", "999999999", 127, 0, true));
            // Uses the same format arguments as the From box, so both ends of the goods code range
            // accept identical input.
            toGoodsCodeTextBox = new Lazy<UiModelControl>(() => GetFormattedTextBox("ToCode", "999999999", 127, 0, true));
            warehouseProcedureComboBox = new Lazy<UiModelControl>(() =>
            {
                // ToList copies the procedure enumeration into a new list, so an extra entry can
                // be appended without touching the enumeration source.
                var values = WarehouseProcedureExtension.GetEnumeration().ToList();

                // Appends an item with value 8, shown as "* - " followed by the localized
                // AllWarehouseProcedure text, after the regular procedures.
                values.Add(new EnumerationItem(8, item => "* - " + Lang.GetString("AllWarehouseProcedure")));

                var picker = new EnumComboBoxUiModelPicker(values);
                picker.Initialize(Factory);
                // The picker's control is cast so it can be bound here. The wrapper created below
                // returns this same instance from its factory delegate.
                var control = picker.GetControl() as IUiBindableControl;

                control.SetBinding(dataSource, "WarehouseProcedure");

                return GetModelControlEx("WarehouseProcedure", () => control, true, false, 250);
            });

            restrictionItemsNameTextBox = new Lazy<UiModelControl>(() => GetTextBox("Name", 250, true, true));
            restrictionItemsWarehouseCodeTextBox = new Lazy<UiModelControl>(() => GetTextBox("WarehouseCode", 250, true, true));
            // Both day-count boxes take the same integer-box arguments.
            maxStoredDayTextBox = new Lazy<UiModelControl>(() => GetIntegerTextBox("StorageDayLimit", 6, 80, true));
            notifyDayBeforeTextBox = new Lazy<UiModelControl>(() => GetIntegerTextBox("WarnAfterDays", 6, 80, true));
        }
        #endregion
    }
}
