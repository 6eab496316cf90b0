/*
 * Defines two grid layouts for the Kpn navigator. One is a direct-children list with columns bound
 * to kodas, pavfu and mtvnt. The other is a head-hierarchy variant with no header row, no grid
 * lines and an auto-sizing control.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using System.Drawing;

namespace Fendezo.Muitine.Basic.Kpn
{
    public class KpnChildrenListUiModelDescriptor<T> : UiModelListDescriptor<T>
        where T : KpnBase, new()
    {
        public KpnChildrenListUiModelDescriptor(IOrmActionCollection list) : base(list)
        { }

        protected override IUiGridHeaderControl GetGridHeaderControl() => null;

        protected override IUiGridHeaderControl GetPickerHeaderControl() => null;

        protected override void InitializeComponent()
        {
            this.HasTemporaryItem = false;

            this.MustSelectNewRecordRow = true;

            this.GroupTextAlignment = ContentAlignment.TopLeft;
            this.EditType = ListEditType.InCell;

            this.Columns.Add(new UiListColumn(Lang.GetString("Kodas"), nameof(KpnBase.kodas), QueryFieldType.String, 80, false, null));
            this.Columns.Add(new UiListColumn(Lang.GetString("Pavadinimas"), nameof(KpnBase.pavfu), QueryFieldType.String, 130, false, null)
            {
                WordWrap = true,
                IsFullWidthColumn = true
            });
            this.Columns.Add(new UiListColumn(Lang.GetString("Mtvnt"), nameof(KpnBase.mtvnt), QueryFieldType.String, 50, false, null));
        }
    }

    public class KpnHeadListUiModelDescriptor<T> : KpnChildrenListUiModelDescriptor<T>
        where T : KpnBase, new()
    {
        public KpnHeadListUiModelDescriptor(IOrmActionCollection list) : base(list)
        { }

        /// <summary>
        /// Replaces the base setup without calling it, so the head list gets only the kodas and
        /// pavfu columns and does not select a new record row.
        /// </summary>
        protected override void InitializeComponent()
        {
            this.HasTemporaryItem = false;

            this.MustSelectNewRecordRow = false;
            this.HideHeaderRow = true;
            this.AutoHeight = true;

            this.GroupTextAlignment = ContentAlignment.TopLeft;
            this.EditType = ListEditType.InCell;

            this.HasGridLines = false;

            this.Columns.Add(new UiListColumn(Lang.GetString("Kodas"), nameof(KpnBase.kodas), QueryFieldType.String, 80, false, null));
            this.Columns.Add(new UiListColumn(Lang.GetString("Pavadinimas"), nameof(KpnBase.pavfu), QueryFieldType.String, 130, false, null)
            {
                WordWrap = true,
                IsFullWidthColumn = true
            });
        }

        public override IUiControl GetControl()
        {
            var uiControl = base.GetControl();
            uiControl.AutoSize = true;
            return uiControl;
        }
    }
}
