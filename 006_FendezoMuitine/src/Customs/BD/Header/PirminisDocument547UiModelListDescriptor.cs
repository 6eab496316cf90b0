/*
 * Sets up an inline-edited grid of Balance547Record rows with five editable columns: MRN, goods
 * item number, gross and net mass as decimals, and package count.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic.UserDB.Organizacijos;

namespace Fendezo.Muitine.Customs.BD.Header
{
    /// <summary>
    /// The 547 documents of one manifest goods row, edited in the grid cells. Setting
    /// SelectedManifestItem shows that row's documents.
    /// </summary>
    public class PirminisDocument547UiModelListDescriptor : UiModelListDescriptor<Balance547Record>
    {
        private ManifestItem selectedManifestItem;

        /// <summary>
        /// The constructor stores manifestItem without going through the setter, so DataSource is
        /// not switched to its Documents here.
        /// </summary>
        public PirminisDocument547UiModelListDescriptor(IOrmActionCollection list, ManifestItem manifestItem) : base(list)
        {
            selectedManifestItem = manifestItem;
        }

        public ManifestItem SelectedManifestItem
        {
            get { return selectedManifestItem; }
            // A null value clears the selected row but leaves DataSource on the previous row's
            // documents.
            set
            {
                selectedManifestItem = value;
                if (value != null)
                    DataSource = value.Documents;
            }
        }

        protected override void InitializeComponent()
        {
            EditType = ListEditType.Inline;
            HasTemporaryItem = true;
            Columns.Add(new UiListColumn(Lang.GetString("MRN"), nameof(Balance547Record.Mrn), QueryFieldType.String, 160, false) { IsEditable = true });
            Columns.Add(new UiListColumn(Lang.GetString("PrekesNr"), nameof(Balance547Record.GoodsItemNumber), QueryFieldType.Integer, 70, false) { IsEditable = true });
            Columns.Add(new UiListColumn(Lang.GetString("BrutoKg"), nameof(Balance547Record.GrossMass), QueryFieldType.Decimal, 80, false) { IsEditable = true });
            Columns.Add(new UiListColumn(Lang.GetString("NetoKg"), nameof(Balance547Record.NetMass), QueryFieldType.Decimal, 80, false) { IsEditable = true });
            Columns.Add(new UiListColumn(Lang.GetString("PakuociuSk"), nameof(Balance547Record.NumberOfPackages), QueryFieldType.Integer, 80, false) { IsEditable = true });
        }
    }
}
