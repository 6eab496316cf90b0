/*
 * Adds key lookups that walk the list in order, so each lookup costs one pass over the fields.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// The fields of a template, found by key (case does not matter).
    /// </summary>
    public class TemplateFieldsCollection : Collection<TemplateField>
    {
        public TemplateField this[string key]
        {
            get
            {
                foreach (var item in this)
                    if (string.Equals(item.Key, key, StringComparison.OrdinalIgnoreCase))
                        return item;
                // Unlike Contains, a missing key throws, so call Contains first when a field may
                // be absent; with duplicate keys the first one is returned.
                throw new KeyNotFoundException($"Query field {key} is not defined.");
            }
        }

        public bool Contains(string key)
        {
            foreach (var item in this)
                if (string.Equals(item.Key, key, StringComparison.OrdinalIgnoreCase))
                    return true;
            return false;
        }

        /// <summary>
        /// Adds the fields one by one through Add and makes no duplicate check.
        /// </summary>
        public void AddRange(IEnumerable<TemplateField> fields)
        {
            foreach (var item in fields)
                Add(item);
        }
    }
}
