namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// A query known to the query manager: Key names the row class (the template key), ClassName
    /// the template class.
    /// </summary>
    public class QueryClassDescriptor
    {
        public QueryClassDescriptor(string key, string className)
        {
            Key = key;
            ClassName = className;
        }

        public string Key { get; }

        public string ClassName { get; }
    }
}
