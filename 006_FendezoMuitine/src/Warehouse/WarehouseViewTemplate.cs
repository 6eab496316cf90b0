/*
 * A base query template for warehouse tables. It narrows the default filters to the current
 * warehouse using a field name that each subclass supplies. It also makes the STATE field, matched
 * with the template prefix, show consignment state titles and edit them through an enum combo box
 * picker.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Query;
using System;
using System.Linq;

namespace Fendezo.Muitine.Warehouse
{
    public abstract class WarehouseViewTemplate<T> : QueryViewTemplate<T> where T : OrmEntityRow, new()
    {
        public WarehouseViewTemplate() : base()
        {
        }

        public WarehouseViewTemplate(QueryTemplateCore parent, string prefix, string caption, string joinExpression) : base(parent, prefix, caption, joinExpression)
        {
        }

        /// <summary>
        /// Name of the field holding the warehouse id. Null skips the warehouse filter, and the
        /// base default filters are returned unchanged.
        /// </summary>
        protected abstract string WarehouseIdField { get; }

        public override TemplateFilterCollection GetDefaultFilters()
        {
            if (WarehouseIdField != null)
            {
                // Existing filters are cleared, so the warehouse condition is the only one present
                // before the base builds the defaults. If the environment, module or current
                // warehouse is missing, the filter compares the field with a null value.
                Filters.Clear();
                var filter = new FilterExpression(null, Fields[WarehouseIdField], "=", new FilterValue(MuitineApplication.Environment?.WarehouseModule?.CurrentWarehouse?.Id));
                Filters.Add(filter);
            }
            return base.GetDefaultFilters();
        }

        protected override void DefaultItems()
        {
            base.DefaultItems();
            // Only the first field across all items whose key is "STATE" followed by the prefix is
            // used; for example, a prefix of "_C" gives the key "STATE_C". If no such field
            // exists, the defaults are left as they are.
            var field = Items.SelectMany(item => item.Fields).FirstOrDefault(item => item.Key == "STATE" + Prefix);
            if (field != null)
            {
                field.ValueDescriptionGetter = item => GetConsignmentStateDescription(item);
                field.BindableControlGetter = cell => GetConsignmentStatePicker(cell);
            }
        }

        /// <summary>
        /// Null gives an empty string. A string holding an integer, such as "2", is cast to
        /// WarehouseState. Any other string, such as "abc", makes Convert throw and falls back to
        /// None, as does any non-string value, and that state's title is returned.
        /// </summary>
        protected string GetConsignmentStateDescription(object item)
        {
            if (item == null)
                return "";

            var state = WarehouseState.None;
            try
            {
                if (item != null && item is string)
                    state = (WarehouseState) Convert.ToInt32(item);
            }
            catch (Exception)
            {
                state = WarehouseState.None;
            }
            return state.ToTitle();
        }

        protected IUiBindableControl GetConsignmentStatePicker(UiGridCell cell)
        {
            // Each call builds and initializes a new picker listing the consignment states. The
            // result is null if the picker's control is not an IUiBindableControl.
            var list = WarehouseProcedureExtension.GetConsignmentStateEnumeration().ToList();
            var uiModelPicker = new Klevas.Core.Controls.ComboBoxControl.EnumComboBoxUiModelPicker(list);
            uiModelPicker.Initialize(UiSystem.Instance.Factory);
            return uiModelPicker.GetControl() as IUiBindableControl;
        }
    }
}
