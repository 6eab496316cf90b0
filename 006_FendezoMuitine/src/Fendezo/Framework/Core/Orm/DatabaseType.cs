namespace Fendezo.Framework.Core.Orm
{
    /// <summary>
    /// The kind of database a table lives in.
    /// </summary>
    public enum DatabaseType
    {
        Mysql = 0,
        Sqlite
    }
}
