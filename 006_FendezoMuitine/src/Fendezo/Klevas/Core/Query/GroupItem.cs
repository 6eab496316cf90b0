namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// The result rows are grouped by this field.
    /// </summary>
    public class GroupItem : SettingItem
    {
        public GroupItem()
        {
        }

        public GroupItem(QuerySettingCore setting, TemplateField field, QuerySortType sortType = QuerySortType.Ascending) : base(setting, field)
        {
            SortType = sortType;
        }

        [System.Xml.Serialization.XmlAttribute]
        public QuerySortType SortType { get; set; }
    }
}
