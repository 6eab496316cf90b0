using System;
using System.Collections.Generic;
using System.Linq;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Utilities;

namespace Fendezo.Muitine.Basic.Classification
{
    public static class HxDeclarationStatusExtension
    {
        /// <summary>
        /// The state's text (looked up by the state's name).
        /// </summary>
        public static string GetDescription(this HxDeclarationStatus status)
        {
            return Lang.GetString(Enum.IsDefined(typeof(HxDeclarationStatus), status) ? $"{nameof(HxDeclarationStatus)}_{status}" : ((int)status).ToString());
        }

        /// <summary>
        /// The states for a picker: the number as key, the text as shown.
        /// </summary>
        public static IEnumerable<EnumerationItem> GetEnumeration()
        {
            return Enum.GetValues(typeof(HxDeclarationStatus)).Cast<HxDeclarationStatus>()
                .Select(status => new EnumerationItem((int)status, sender => status.GetDescription()));
        }
    }
}
