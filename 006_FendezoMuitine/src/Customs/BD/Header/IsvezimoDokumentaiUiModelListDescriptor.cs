/*
 * Sets up an inline-edited grid of export documents with three editable columns: type, number and
 * date. The number column stretches to fill the width. The document passed in is stored in
 * Document and not used here.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Muitine.Customs.BD.Header
{
    /// <summary>
    /// The export documents (type, number, date) of a message, edited in the grid cells.
    /// </summary>
    public class IsvezimoDokumentaiUiModelListDescriptor : UiModelListDescriptor<IsvezimoDokumentas>
    {
        public IsvezimoDokumentaiUiModelListDescriptor(IOrmActionCollection list, NewMdas document) : base(list)
        {
            Document = document;
        }

        public NewMdas Document { get; }

        protected override void InitializeComponent()
        {
            EditType = ListEditType.Inline;
            HasTemporaryItem = true;
            Columns.Add(new UiListColumn(Lang.GetString("Tipas"), nameof(IsvezimoDokumentas.DocType), QueryFieldType.String, 80, false) { IsEditable = true });
            Columns.Add(new UiListColumn(Lang.GetString("Numeris"), nameof(IsvezimoDokumentas.DocNr), QueryFieldType.String, 200, false) { IsEditable = true, IsFullWidthColumn = true });
            Columns.Add(new UiListColumn(Lang.GetString("Data"), nameof(IsvezimoDokumentas.DocDate), QueryFieldType.Date, 90, false) { IsEditable = true });
        }
    }
}
