using System.Threading.Tasks;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Muitine.Customs.BD.BisImportFromTxt
{
    /// <summary>
    /// The controller of ListEditForm: the list of rows the form edits in its grid. The rows
    /// are changed in place; the list's owner stores them.
    /// </summary>
    public class ListEditUiModelController : IUiModelController
    {
        public ListEditUiModelController(Factory factory, IOrmActionCollection list)
        {
            Factory = factory;
            List = list;
        }

        public Factory Factory { get; private set; }

        public IOrmActionCollection List { get; }

        public IOrmDataRow OrmDataRow => null;

        public bool IsEditMode { get; set; }

        public bool IsDatabaseRowEditMode { get; set; }

        public bool IsSaveActionSuccess { get; private set; }

        public bool IsReadOnly => !IsEditMode;

        public IUiForm UiForm { get; set; }

        public void Initialize(Factory factory, IOrmDataRow dataSource)
        {
            Factory = factory;
        }

        /// <summary>
        /// The grid edits the rows itself; the controller makes no controls of its own.
        /// </summary>
        public IUiModelControl GetModelControlByDataSource(string dataSource)
        {
            return null;
        }

        public void UpdateScreenElements()
        {
        }

        public void RegisterDataChange()
        {
        }

        public Task Save()
        {
            IsSaveActionSuccess = true;
            return Task.CompletedTask;
        }
    }
}
