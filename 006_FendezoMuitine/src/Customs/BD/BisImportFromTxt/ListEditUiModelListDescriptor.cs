/*
 * Builds grid columns by reflection over the first row's type; the edit-mode flag picks the edit
 * type and which columns accept input, while create, delete and clone stay off.
 */
using System;
using System.Linq;
using System.Reflection;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Muitine.Customs.BD.BisImportFromTxt
{
    /// <summary>
    /// The grid of ListEditForm: one column for each public value property of the rows.
    /// </summary>
    public class ListEditUiModelListDescriptor : UiModelListDescriptor<object>
    {
        private readonly bool isEditMode;

        public ListEditUiModelListDescriptor(IOrmActionCollection list, bool isEditMode) : base(list)
        {
            this.isEditMode = isEditMode;
            IsEditMode = isEditMode;
            CanCreateNewRecord = false;
            CanDeleteRecord = false;
            CanCloneRecord = false;
        }

        /// <summary>
        /// An empty list gets no columns, and only the first row's type is inspected.
        /// </summary>
        protected override void InitializeComponent()
        {
            base.InitializeComponent();
            EditType = isEditMode ? ListEditType.EditAndView : ListEditType.ViewOnly;
            var rowType = DataSource.Cast<object>().FirstOrDefault()?.GetType();
            if (rowType == null)
                return;
            foreach (var property in rowType.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(IsValueProperty))
                Columns.Add(new UiListColumn(property.Name, property.Name, GetFieldType(property.PropertyType), 100, !isEditMode || !property.CanWrite) { IsEditable = isEditMode && property.CanWrite });
        }

        /// <summary>
        /// Accepts non-indexed primitive, string, decimal or DateTime properties not declared on
        /// OrmEntityRowCore; nullable types like int? fail.
        /// </summary>
        private static bool IsValueProperty(PropertyInfo property)
        {
            return property.GetIndexParameters().Length == 0 && property.DeclaringType != typeof(OrmEntityRowCore)
                && (property.PropertyType.IsPrimitive || property.PropertyType == typeof(string) || property.PropertyType == typeof(decimal)
                    || property.PropertyType == typeof(DateTime));
        }

        /// <summary>
        /// bool is tested before IsPrimitive because bool is primitive; double and float map to
        /// Decimal, other primitives to Integer.
        /// </summary>
        private static QueryFieldType GetFieldType(Type type)
        {
            if (type == typeof(bool))
                return QueryFieldType.Boolean;
            if (type == typeof(DateTime))
                return QueryFieldType.Date;
            if (type == typeof(decimal) || type == typeof(double) || type == typeof(float))
                return QueryFieldType.Decimal;
            if (type.IsPrimitive)
                return QueryFieldType.Integer;
            return QueryFieldType.String;
        }
    }
}
