/*
 * Each member is its own bit, from 1 << 0 up to 1 << 27, so any mix of options fits in one int, is
 * combined with | and is tested with &. QueryViewBuilder adds IsKey and IsAutoIncrement to a field
 * this way.
 */
using System;

namespace Fendezo.Klevas.Core.Query
{
    [Flags]
    public enum QueryFieldOptions
    {
        /// <summary>
        /// None is zero, so (options &amp; None) is always zero; to test for no options, compare
        /// the whole value with None.
        /// </summary>
        None = 0,
        IsKey = 1 << 0,
        IsAutoIncrement = 1 << 1,
        IsNoInsert = 1 << 2,
        IsNoUpdate = 1 << 3,
        IsReadOnly = 1 << 4,
        Hidden = 1 << 5,
        Invisible = 1 << 6,
        Visible = 1 << 7,
        Show = 1 << 8,
        DefaultHide = 1 << 9,
        Disabled = 1 << 10,
        Editable = 1 << 11,
        Filter = 1 << 12,
        Sort = 1 << 13,
        Order = 1 << 14,
        AcceptOrder = 1 << 15,
        BandField = 1 << 16,
        FormCaption = 1 << 17,
        Label = 1 << 18,
        NavigationField = 1 << 19,
        System = 1 << 20,
        Removed = 1 << 21,
        DenyInsert = 1 << 22,
        DenyModify = 1 << 23,
        NoEditing = 1 << 24,
        NoInsterting = 1 << 25,
        PrimaryKey = 1 << 26,
        ReadOnly = 1 << 27
    }
}
