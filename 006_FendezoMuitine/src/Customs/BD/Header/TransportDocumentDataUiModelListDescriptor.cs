/*
 * Sets up an inline-edited grid of manifest goods rows with seven editable columns, from the
 * transport document reference to HarmonisedSystemSubheadingCode. The goods description column
 * stretches to fill the width and wraps its text.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic.UserDB.Organizacijos;

namespace Fendezo.Muitine.Customs.BD.Header
{
    /// <summary>
    /// The goods rows of a manifest (transport document data), edited in the grid cells.
    /// </summary>
    public class TransportDocumentDataUiModelListDescriptor : UiModelListDescriptor<ManifestItem>
    {
        public TransportDocumentDataUiModelListDescriptor(IOrmActionCollection list, NewMdas document) : base(list)
        {
            Document = document;
        }

        public NewMdas Document { get; }

        protected override void InitializeComponent()
        {
            EditType = ListEditType.Inline;
            HasTemporaryItem = true;
            Columns.Add(new UiListColumn(Lang.GetString("TranspDok"), nameof(ManifestItem.TransportDocumentReference), QueryFieldType.String, 120, false) { IsEditable = true });
            Columns.Add(new UiListColumn(Lang.GetString("BrutoKg"), nameof(ManifestItem.GrossMass), QueryFieldType.Money, 80, false) { IsEditable = true });
            Columns.Add(new UiListColumn(Lang.GetString("PrekAprasymas"), nameof(ManifestItem.DescriptionOfGoods), QueryFieldType.String, 300, false) { IsEditable = true, IsFullWidthColumn = true, WordWrap = true });
            Columns.Add(new UiListColumn(Lang.GetString("PackageType"), nameof(ManifestItem.TypeOfPackages), QueryFieldType.String, 50, false) { IsEditable = true });
            Columns.Add(new UiListColumn(Lang.GetString("PakKiekis"), nameof(ManifestItem.NumberOfPackages), QueryFieldType.Number, 80, false) { IsEditable = true });
            Columns.Add(new UiListColumn(Lang.GetString("ZenklNr"), nameof(ManifestItem.ShippingMarks), QueryFieldType.String, 100, false) { IsEditable = true });
            Columns.Add(new UiListColumn(Lang.GetString("Kodas"), nameof(ManifestItem.HarmonisedSystemSubheadingCode), QueryFieldType.String, 100, false) { IsEditable = true });
        }
    }
}
