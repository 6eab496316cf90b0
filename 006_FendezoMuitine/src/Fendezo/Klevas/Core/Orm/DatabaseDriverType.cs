/*
 * Names the supported database drivers; Mysql, value 0, is the only one.
 */
namespace Fendezo.Klevas.Core.Orm
{
    public enum DatabaseDriverType
    {
        Mysql = 0
    }
}
