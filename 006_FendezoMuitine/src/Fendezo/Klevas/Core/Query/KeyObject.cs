using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// The key field of a query template. It converts to its key, so row[keyField] reads the
    /// key column of a result row.
    /// </summary>
    public class KeyObject : TemplateField
    {
        public KeyObject()
        {
        }

        public KeyObject(QueryTemplateCore template, string key, string sourceExpression, string caption,
            QueryFieldType type = QueryFieldType.String, int width = 100)
            : base(template, key, sourceExpression, caption, type, width, QueryFieldOptions.IsKey)
        {
        }

        public static implicit operator string(KeyObject keyObject) => keyObject?.Key;
    }
}
