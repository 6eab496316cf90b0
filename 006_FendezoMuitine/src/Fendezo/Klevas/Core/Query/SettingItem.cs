using System.Xml.Serialization;

namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// An entry of a query setting that names one template field. The field is kept by key, so
    /// a setting read from XML finds it again in its template.
    /// </summary>
    public abstract class SettingItem
    {
        private TemplateField templateField;

        protected SettingItem()
        {
        }

        protected SettingItem(QuerySettingCore setting, TemplateField field)
        {
            Setting = setting;
            Field = field;
        }

        [XmlIgnore]
        public QuerySettingCore Setting { get; set; }

        [XmlAttribute]
        public string Key { get; set; }

        [XmlIgnore]
        public TemplateField Field
        {
            get
            {
                if (templateField == null && Key != null)
                {
                    var fields = Setting?.Template?.Fields;
                    if (fields != null && fields.Contains(Key))
                        templateField = fields[Key];
                }
                return templateField;
            }
            set
            {
                templateField = value;
                Key = value?.Key;
            }
        }
    }
}
