/*
 * A sort entry of a query setting: a setting field plus its direction, written to XML as an
 * attribute.
 */
using Fendezo.Klevas.Core.Orm;
using System.Xml.Serialization;

namespace Fendezo.Klevas.Core.Query
{
    public class SortItem : SettingItem
    {
        public SortItem()
        {
        }

        public SortItem(QuerySettingCore setting, TemplateField field, QuerySortType sortType = QuerySortType.Ascending) : base(setting, field)
        {
            SortType = sortType;
        }

        [XmlAttribute]
        public QuerySortType SortType { get; set; }

        /// <summary>
        /// Looks the field up under the upper-case name plus the template's prefix, the key form
        /// QueryViewBuilder builds. A missing field throws KeyNotFoundException from the indexer.
        /// </summary>
        public static SortItem FromFieldAttribute(QueryTemplateCore template, Field field) =>
            new SortItem(null, template.Fields[field.Name.ToUpperInvariant() + template.Prefix], field.SortType);
    }
}
