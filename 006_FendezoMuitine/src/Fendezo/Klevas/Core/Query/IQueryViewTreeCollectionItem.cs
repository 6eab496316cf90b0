namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// An entry of a field tree (a field or a group of fields) that lists show to choose columns.
    /// </summary>
    public interface IQueryViewTreeCollectionItem
    {
        string Key { get; }

        string Caption { get; set; }
    }
}
