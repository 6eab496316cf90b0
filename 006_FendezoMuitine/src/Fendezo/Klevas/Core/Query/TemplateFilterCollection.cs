/*
 * A plain list of filter expressions with nothing beyond List<FilterExpression>.
 */
using System.Collections.Generic;

namespace Fendezo.Klevas.Core.Query
{
    public class TemplateFilterCollection : List<FilterExpression>
    {
    }
}
