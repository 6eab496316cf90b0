/*
 * Describes a grid of the message's import operations that is edited in place, with one editable,
 * full-width MRN column 200 wide and a temporary row for entering a new operation.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Basic.UserDB.Organizacijos
{
    /// <summary>
    /// The import operations (MRNs) of a message, edited in the grid cells.
    /// </summary>
    public class ImportOperationUiModelListDescriptor : UiModelListDescriptor<ImportOperation>
    {
        public ImportOperationUiModelListDescriptor(IOrmActionCollection list, NewMdas document) : base(list)
        {
            // The document is kept only so that users of the descriptor can reach it.
            Document = document;
        }

        public NewMdas Document { get; }

        protected override void InitializeComponent()
        {
            EditType = ListEditType.Inline;
            HasTemporaryItem = true;
            Columns.Add(new UiListColumn(Lang.GetString("MRN"), nameof(ImportOperation.Mrn), QueryFieldType.String, 200, false) { IsEditable = true, IsFullWidthColumn = true });
        }
    }
}
