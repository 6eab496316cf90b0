using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Query;
using System;

namespace Fendezo.Klevas.Core.Orm
{
    /// <summary>
    /// How a row class's property shows in list views. A property without it is still a column
    /// of the view (with its name as caption), but not a default column.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class Field : Attribute
    {
        public Field()
        {
        }

        public Field(string caption)
        {
            Caption = caption;
        }

        /// <summary>
        /// The property's name; set when the view is built.
        /// </summary>
        public string Name { get; set; }

        public string Caption { get; set; }

        public QueryFieldType Type { get; set; } = QueryFieldType.Default;

        public int Width { get; set; } = 100;

        public QueryFieldOptions Options { get; set; }

        /// <summary>
        /// Shown as a column of the default setting.
        /// </summary>
        public bool IsDefaultColumn { get; set; }

        /// <summary>
        /// The place among the default columns; below zero means after all placed ones.
        /// </summary>
        public int ColumnIndex { get; set; } = -1;

        /// <summary>
        /// Place in the default sort; below zero means not sorted by default.
        /// </summary>
        public int SortIndex { get; set; } = -1;

        public QuerySortType SortType { get; set; } = QuerySortType.Ascending;

        /// <summary>
        /// The field quick search looks up by.
        /// </summary>
        public bool IsSearchKey { get; set; }
    }
}
