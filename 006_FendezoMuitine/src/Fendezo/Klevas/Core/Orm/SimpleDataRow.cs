namespace Fendezo.Klevas.Core.Orm
{
    /// <summary>
    /// A row that lives only in memory: it binds and edits like any row, but Save writes nothing.
    /// </summary>
    public class SimpleDataRow : OrmEntityRowCore
    {
        public SimpleDataRow()
        {
        }

        public override void UpdateDatabase()
        {
        }
    }
}
