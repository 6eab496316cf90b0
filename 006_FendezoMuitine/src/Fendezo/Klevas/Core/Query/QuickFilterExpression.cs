namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// The condition of a column's quick filter box; the box writes FilterValue.Value1.
    /// </summary>
    public class QuickFilterExpression : FilterExpression
    {
        public QuickFilterExpression()
        {
        }

        public QuickFilterExpression(QuerySettingCore setting, TemplateField field, string operation)
            : base(setting, field, operation, new FilterValue())
        {
        }

        public FilterValue FilterValue => Value ?? (Value = new FilterValue());
    }
}
