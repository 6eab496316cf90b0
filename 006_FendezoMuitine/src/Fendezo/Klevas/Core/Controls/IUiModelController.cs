using Fendezo.Klevas.Core.Orm;
using System.Threading.Tasks;

namespace Fendezo.Klevas.Core.Controls
{
    /// <summary>
    /// Owns a data row and the controls bound to it; descriptors lay the controls out, forms call
    /// Save on accept.
    /// </summary>
    public interface IUiModelController
    {
        Factory Factory { get; }

        IOrmDataRow OrmDataRow { get; }

        bool IsEditMode { get; set; }

        bool IsDatabaseRowEditMode { get; set; }

        bool IsSaveActionSuccess { get; }

        bool IsReadOnly { get; }

        /// <summary>
        /// The window showing the controller's controls.
        /// </summary>
        IUiForm UiForm { get; set; }

        void Initialize(Factory factory, IOrmDataRow dataSource);

        void UpdateScreenElements();

        void RegisterDataChange();

        Task Save();

        /// <summary>
        /// The control the controller made for the member dataSource of its row; null for none.
        /// </summary>
        IUiModelControl GetModelControlByDataSource(string dataSource);
    }
}
