using System.Collections.Generic;

namespace Fendezo.Muitine.Basic.Kpn
{
    public partial class KpnListNavigatorUiModelUserControl<T>
    {
        private string lastSearchText;
        private int lastFoundIndex = -1;

        /// <summary>
        /// Opens the level under the selected record; a goods record has none.
        /// </summary>
        internal void GoLevelDown()
        {
            var record = this.selectedRecord;
            if (record == null || record.IsGood) return;
            this.NavigateTo(record);
        }

        /// <summary>
        /// Takes the selected row of the list shown, shows its place in the hierarchy in the notes
        /// and tells the form.
        /// </summary>
        private void ActiveRowChanged()
        {
            var list = this.isFullHierarchyMode ? this.childrenFullListDescriptor : this.childrenListDescriptor;
            var record = list?.Control?.SelectedObject as T;
            if (record == null && list?.GridContents.SelectedRow?.Data is System.Data.DataRow dataRow)
                record = list.GetOrmEntityRow(dataRow) as T;
            this.selectedRecord = record;

            if (!this.isPreviewHidden && this.sectionNotesTextBox != null)
                this.sectionNotesTextBox.Text = record != null ? this.GetFullDescription(record) : "";

            this.SelectedRowChanged?.Invoke();
        }

        /// <summary>
        /// Finds the text among the codes and names and shows the record found among its parent's
        /// children; searching the same text again goes on to the next record found.
        /// </summary>
        internal void PerformSearchData(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return;
            text = text.Trim();
            if (text != this.lastSearchText)
            {
                this.lastSearchText = text;
                this.lastFoundIndex = -1;
            }

            List<T> found = this.manager.Find(text);
            if (found.Count == 0) return;
            this.lastFoundIndex = (this.lastFoundIndex + 1) % found.Count;
            var record = found[this.lastFoundIndex];

            if (this.isFullHierarchyMode)
            {
                this.isFullHierarchyMode = false;
                this.ConfigureChildrenContainer();
            }
            this.NavigateTo(this.manager.GetParent(record), record);
            this.ActiveRowChanged();
        }
    }
}
