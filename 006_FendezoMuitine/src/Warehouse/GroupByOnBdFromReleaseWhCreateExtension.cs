using Fendezo.Klevas;
using Fendezo.Klevas.Core.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fendezo.Muitine.Warehouse
{
    public static class GroupByOnBdFromReleaseWhCreateExtension
    {
        /// <summary>
        /// The groupings to choose from, the number as the key.
        /// </summary>
        public static IEnumerable<EnumerationItem> GetEnumeration()
        {
            return Enum.GetValues(typeof(GroupByOnBdFromReleaseWhCreate)).Cast<GroupByOnBdFromReleaseWhCreate>()
                .Select(item => new EnumerationItem((int)item, key => Lang.GetString(item.ToString())));
        }
    }
}
