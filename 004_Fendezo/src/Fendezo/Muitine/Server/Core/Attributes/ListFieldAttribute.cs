using System;

namespace Fendezo.Muitine.Server.Core.Attributes
{
    /// <summary>
    /// Marks a property as a column of a list view: its title and widths, whether it can be
    /// ordered and filtered, a picker over a related table, or a button cell.
    /// CanOrder and ShowTimeWithDate are on unless a column switches them off.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ListFieldAttribute : Attribute
    {
        public string Title { get; set; }
        public int MinimumWidth { get; set; }
        public int Width { get; set; }
        public bool CanOrder { get; set; } = true;
        public bool CanFilter { get; set; }
        public bool ShowTimeWithDate { get; set; } = true;
        public string CustomFilterName { get; set; }
        public string MainTableKey { get; set; }
        public string RelatedKey { get; set; }
        public string RelatedTable { get; set; }
        public string RelatedTableFilterKey { get; set; }
        public bool IsPicker { get; set; }
        public string PickerDisplayProperty { get; set; }
        public string ButtonIconName { get; set; }
    }
}
