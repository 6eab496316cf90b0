using Fendezo.Framework.Core.Application;

namespace Fendezo.Klevas.Core.Orm
{
    /// <summary>
    /// A data row the UI models bind to and edit.
    /// </summary>
    public interface IOrmDataRow
    {
        ApplicationEnvironmentCore EnvironmentCore { get; }

        object Identity { get; }

        bool IsNew { get; }

        /// <summary>
        /// The copy the UI edits between BeginEdit and CommitEdit/CancelEdit; the row itself when
        /// no edit is open.
        /// </summary>
        IOrmDataRow BindableComponent { get; }

        IOrmDataRow BeginEdit();

        void CommitEdit();

        void CancelEdit();

        void FillFrom(IOrmDataRow source);

        void Save();
    }
}
