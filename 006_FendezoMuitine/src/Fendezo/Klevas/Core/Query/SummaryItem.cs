namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// A field whose values are totalled under the list.
    /// </summary>
    public class SummaryItem : SettingItem
    {
        public SummaryItem()
        {
        }

        public SummaryItem(QuerySettingCore setting, TemplateField field) : base(setting, field)
        {
        }
    }
}
