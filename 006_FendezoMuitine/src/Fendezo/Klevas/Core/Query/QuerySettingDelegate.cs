namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// Fills a system setting's columns, sorts and filters.
    /// </summary>
    public delegate void QuerySettingDelegate(QuerySettingCore setting);
}
