namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// How a list loads the rows of its query.
    /// </summary>
    public enum LoadRecordsType
    {
        Manual = 0,
        Asynchronously,
        Background,
        BachLoad,
        DemandFull,
        OnScrollDynamic,
        OptimizedWithTransaction,
        Progressive,
        RemotelyLoadRecordsAsTree,
        SearchOnSelect,
        Server,
        Swift,
        VirtualList
    }
}
