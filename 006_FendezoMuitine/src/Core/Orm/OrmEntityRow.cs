using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;
using System.Reflection;

namespace Fendezo.Muitine.Core.Orm
{
    /// <summary>
    /// Base of the program's ORM rows.
    /// </summary>
    public class OrmEntityRow : OrmEntityRowCore
    {
        public OrmEntityRow()
        {
        }

        /// <summary>
        /// Before an edit form binds the row: the document parts the row holds (IDocument
        /// properties) forget which values changed, so the controls read every value afresh.
        /// </summary>
        public void PrepareIDocumentItemsForEdit()
        {
            foreach (var property in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!typeof(IDocument).IsAssignableFrom(property.PropertyType) || property.GetIndexParameters().Length > 0) continue;
                (property.GetValue(this, null) as IDocument)?.ResetMustUpdate();
            }
        }
    }
}
