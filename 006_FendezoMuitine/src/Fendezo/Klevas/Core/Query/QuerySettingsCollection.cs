/*
 * Adds string-key lookups to the standard settings collection, comparing keys ordinally and
 * ignoring case.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// The settings of a query. Contains(key) looks at both the Guid and the SystemGuid.
    /// </summary>
    public class QuerySettingsCollection : Collection<QuerySettingCore>
    {
        public bool Contains(string key)
        {
            // A null or empty key is never found, even when some setting has an empty Guid.
            if (string.IsNullOrEmpty(key)) return false;
            return this.Any(item => string.Equals(item.Guid, key, StringComparison.OrdinalIgnoreCase)
                || string.Equals(item.SystemGuid, key, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// A SystemGuid match beats a Guid match: if A has Guid "X" and B has SystemGuid "X",
        /// this["X"] returns B. When nothing matches the result is null, not an exception.
        /// </summary>
        public QuerySettingCore this[string key] =>
            this.FirstOrDefault(item => string.Equals(item.SystemGuid, key, StringComparison.OrdinalIgnoreCase))
            ?? this.FirstOrDefault(item => string.Equals(item.Guid, key, StringComparison.OrdinalIgnoreCase));
    }
}
