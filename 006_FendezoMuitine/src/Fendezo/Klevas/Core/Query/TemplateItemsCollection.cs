using System;
using System.Collections.ObjectModel;

namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// What a template is made of: its fields (TemplateField) and the joined templates
    /// (QueryTemplateCore). A string index finds a field by key.
    /// </summary>
    public class TemplateItemsCollection : Collection<ITemplateItem>
    {
        public ITemplateItem this[string key]
        {
            get
            {
                foreach (var item in this)
                    if (item is TemplateField field && string.Equals(field.Key, key, StringComparison.OrdinalIgnoreCase))
                        return field;
                return null;
            }
        }
    }
}
