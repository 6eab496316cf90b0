/*
 * Print options of a query; a new instance has Portrait orientation, the enum's zero value.
 */
namespace Fendezo.Klevas.Core.Query
{
    public class QueryPrintSetting
    {
        public QueryPageOrientation PageOrientation { get; set; }
    }
}
