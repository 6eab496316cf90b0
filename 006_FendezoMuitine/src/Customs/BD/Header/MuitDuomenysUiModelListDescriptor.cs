/*
 * Sets up an inline-edited grid of customs data rows with two editable columns: a text MRN and an
 * integer goods item number that stretches to fill the width. The document passed in is stored in
 * Document and not used here.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Muitine.Customs.BD.Header
{
    /// <summary>
    /// The customs data (declaration MRN and goods item) of a message, edited in the grid cells.
    /// </summary>
    public class MuitDuomenysUiModelListDescriptor : UiModelListDescriptor<MuitDuomenys>
    {
        public MuitDuomenysUiModelListDescriptor(IOrmActionCollection list, NewMdas document) : base(list)
        {
            Document = document;
        }

        public NewMdas Document { get; }

        protected override void InitializeComponent()
        {
            EditType = ListEditType.Inline;
            HasTemporaryItem = true;
            Columns.Add(new UiListColumn(Lang.GetString("MRN"), nameof(MuitDuomenys.Mrn), QueryFieldType.String, 200, false) { IsEditable = true });
            Columns.Add(new UiListColumn(Lang.GetString("PrekesNr"), nameof(MuitDuomenys.GoodsItemNumber), QueryFieldType.Integer, 70, false) { IsEditable = true, IsFullWidthColumn = true });
        }
    }
}
