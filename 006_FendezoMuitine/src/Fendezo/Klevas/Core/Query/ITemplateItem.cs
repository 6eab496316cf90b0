using System.Collections.Generic;

namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// A part of a query template: a field, or a joined template with its fields.
    /// </summary>
    public interface ITemplateItem
    {
        IEnumerable<TemplateField> Fields { get; }
    }
}
