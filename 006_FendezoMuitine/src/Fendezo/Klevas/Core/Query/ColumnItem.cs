using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using System;
using System.Drawing;
using System.Xml.Serialization;

namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// A column of a query setting; lists show it as their column.
    /// </summary>
    public class ColumnItem : SettingItem, IUiListColumn
    {
        public ColumnItem()
        {
        }

        public ColumnItem(QuerySettingCore setting, TemplateField field, int width = 0) : base(setting, field)
        {
            Width = width > 0 ? width : field?.DefaultWidth ?? 100;
        }

        [XmlAttribute]
        public int Width { get; set; }

        [XmlAttribute]
        public bool IsFullWidthColumn { get; set; }

        public string Title => Field?.Caption ?? Key;

        #region IUiListColumn

        private bool? isEditable;
        private bool? isLink;
        private Func<UiGridCell, IUiBindableControl> editControlGetter;

        [XmlIgnore]
        public string Caption => Title;

        [XmlIgnore]
        public QueryFieldType FieldType => Field?.Type ?? QueryFieldType.String;

        [XmlIgnore]
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// As the field says unless set for the column.
        /// </summary>
        [XmlIgnore]
        public bool IsEditable
        {
            get => isEditable ?? Field?.IsEditable ?? false;
            set => isEditable = value;
        }

        [XmlIgnore]
        public bool IsSortable { get; set; } = true;

        [XmlIgnore]
        public bool WordWrap { get; set; }

        [XmlIgnore]
        public bool IsLink
        {
            get => isLink ?? Field?.IsLink ?? false;
            set => isLink = value;
        }

        [XmlIgnore]
        public Action<IUiListColumn, object> LinkAction { get; set; }

        [XmlIgnore]
        public bool IsCustomDraw { get; set; }

        [XmlIgnore]
        public Func<UiGridCell, Image> CustomDrawFunction { get; set; }

        [XmlIgnore]
        public int DecimalsCount { get; set; } = -1;

        [XmlIgnore]
        public IUiBindableControl ViewControl { get; set; }

        [XmlIgnore]
        public Func<UiGridCell, IUiBindableControl> EditControlGetter
        {
            get => editControlGetter ?? Field?.BindableControlGetter;
            set => editControlGetter = value;
        }

        #endregion

        /// <summary>
        /// The result column the list column shows.
        /// </summary>
        public string DataSource => Key;

        /// <summary>
        /// The condition the column's quick filter box puts on the query; null when it has none.
        /// </summary>
        [XmlIgnore]
        public FilterExpression QuickFilterExpression { get; set; }

        /// <summary>
        /// The column of a row class's property in the template's default setting.
        /// </summary>
        public static ColumnItem FromFieldAttribute(QueryTemplateCore template, Field field) =>
            new ColumnItem(null, template.Fields[field.Name.ToUpperInvariant() + template.Prefix], field.Width);
    }
}
