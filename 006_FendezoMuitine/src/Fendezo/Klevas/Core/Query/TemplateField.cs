using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using System;
using System.Collections.Generic;
using System.Data;

namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// One column a query template can select. Key and SourceExpression may hold the placeholder
    /// &lt;&lt;bg&gt;&gt;, which stands for the template's prefix (so "DATA&lt;&lt;bg&gt;&gt;" in a
    /// template with prefix "CM" is the field DATACM).
    /// </summary>
    public class TemplateField : ITemplateItem, IQueryViewTreeCollectionItem
    {
        public const string BgPlaceholder = "<<bg>>";
        public const string BcPlaceholder = "<<bc>>";

        private string prefix;

        public TemplateField()
        {
        }

        public TemplateField(QueryTemplateCore template, string key, string sourceExpression, string caption,
            QueryFieldType type = QueryFieldType.String, int width = 100, QueryFieldOptions fieldOptions = QueryFieldOptions.None,
            string displayFormat = null, string description = null, int filterWidth = 0, QueryFieldOptions options = QueryFieldOptions.None)
        {
            DisplayFormat = displayFormat;
            Description = description;
            Template = template;
            ResultFieldName = key;
            SourceExpression = sourceExpression;
            Caption = caption;
            Type = type;
            DefaultWidth = width;
            FilterWidth = filterWidth > 0 ? filterWidth : width;
            Options = fieldOptions | options;
        }

        public QueryTemplateCore Template { get; set; }

        /// <summary>
        /// The key as written by the template, with the placeholder.
        /// </summary>
        public string ResultFieldName { get; set; }

        public string Key => Resolve(ResultFieldName).ToUpperInvariant();

        /// <summary>
        /// The SQL expression of the column, with the placeholders.
        /// </summary>
        public string SourceExpression { get; set; }

        /// <summary>
        /// The column name alone: the part of a plain "table.column" source after the dot.
        /// </summary>
        public string OriginalValue
        {
            get
            {
                var source = SourceExpression ?? "";
                int dot = source.LastIndexOf('.');
                return dot >= 0 && source.IndexOf('(') < 0 ? source.Substring(dot + 1) : source;
            }
        }

        public string Prefix
        {
            get => prefix ?? Template?.Prefix ?? "";
            set => prefix = value;
        }

        public string Caption { get; set; }

        public QueryFieldType Type { get; set; }

        public int DefaultWidth { get; set; }

        public int FilterWidth { get; set; }

        public QueryFieldOptions Options { get; set; }

        public bool IsEditable { get; set; }

        /// <summary>
        /// Makes the edit control of the field's cells when the list edits in place.
        /// </summary>
        public Func<UiGridCell, IUiBindableControl> BindableControlGetter { get; set; }

        /// <summary>
        /// Gives the text shown for a value (value-description lists).
        /// </summary>
        public Func<object, string> ValueDescriptionGetter { get; set; }

        /// <summary>
        /// The format the value is shown with; null for the type's own.
        /// </summary>
        public string DisplayFormat { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// The cells of the field are links that open the record.
        /// </summary>
        public bool IsLink { get; set; }

        /// <summary>
        /// The key of the field that holds the id the link opens; empty means this field's own value.
        /// </summary>
        public string LinkFieldName { get; set; }

        public bool IsPrintable { get; set; } = true;

        /// <summary>
        /// Makes the control a cell of the field shows instead of its value.
        /// </summary>
        public Func<UiGridCell, IUiControl> CustomCellGetterFunction { get; set; }

        /// <summary>
        /// The field whose value a link of this field opens.
        /// </summary>
        public TemplateField GetLinkField()
        {
            if (string.IsNullOrEmpty(LinkFieldName)) return this;
            var root = Template;
            while (root?.Parent != null) root = root.Parent;
            return root != null && root.Fields.Contains(LinkFieldName) ? root.Fields[LinkFieldName] : null;
        }

        /// <summary>
        /// The field's value in a result row as text, as a link reads the id it opens (a number
        /// too); null when the row has no such column or holds DBNull.
        /// </summary>
        public object GetValue(DataRow row)
        {
            if (row == null || !row.Table.Columns.Contains(Key)) return null;
            var value = row[Key];
            return value == DBNull.Value ? null : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Puts the field into a group of the template's field tree at the index.
        /// </summary>
        public void Move(QueryViewTreeCollection destination, int index)
        {
            var root = Template;
            while (root?.Parent != null) root = root.Parent;
            root?.View.FindParent(this)?.Remove(this);
            destination.Insert(Math.Min(Math.Max(index, 0), destination.Count), this);
        }

        IEnumerable<TemplateField> ITemplateItem.Fields => new[] { this };

        /// <summary>
        /// The source expression with the placeholders replaced, ready for SQL.
        /// </summary>
        public string GetSqlExpression() => Resolve(SourceExpression);

        private string Resolve(string text)
        {
            if (text == null) return "";
            return text.Replace(BgPlaceholder, Prefix).Replace(BcPlaceholder, Template?.Parent?.Prefix ?? "");
        }

        /// <summary>
        /// The field of a row class's property, qualified by the table (alias) name when one is given.
        /// </summary>
        public static TemplateField FromFieldAttribute(QueryTemplateCore template, Field field, string tableName)
        {
            string source = string.IsNullOrWhiteSpace(tableName) ? field.Name : tableName + BgPlaceholder + "." + field.Name;
            return new TemplateField(template, field.Name.ToUpperInvariant() + BgPlaceholder, source, field.Caption ?? field.Name,
                field.Type, field.Width, field.Options);
        }

        public override string ToString() => Key;
    }
}
