namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// A field shown in the header of each group instead of as a column.
    /// </summary>
    public class GroupHeaderItem : SettingItem
    {
        public GroupHeaderItem()
        {
        }

        public GroupHeaderItem(QuerySettingCore setting, TemplateField field) : base(setting, field)
        {
        }
    }
}
