using System;
using System.Collections.Generic;
using System.Linq;

namespace Fendezo.Muitine.Customs.BD.Taxes
{
    /// <summary>
    /// The restriction texts of a duty option.
    /// </summary>
    public class MuitasTaxesRestrictions : List<string>
    {
        /// <summary>
        /// The texts one a line; addBold marks each line bold (\b) for the markup renderers.
        /// </summary>
        public string ToTitle(bool addBold = false)
        {
            return string.Join(Environment.NewLine, this.Where(text => !string.IsNullOrWhiteSpace(text))
                .Select(text => addBold ? @"\b" + text : text));
        }
    }
}
