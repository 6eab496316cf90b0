using System;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Basic.Kpn
{
    public abstract partial class KpnListUiModelForm<T>
    {
        /// <summary>
        /// A record with a level under it opens that level; a goods record is the picker's
        /// choice (browsing alone only shows it).
        /// </summary>
        private void OnRecordPick(object sender, PickEventArgs args)
        {
            var record = args?.SelectedRow as T;
            if (record == null) return;

            if (!record.IsGood)
            {
                navigator.NavigateTo(record);
                return;
            }

            if (!isPickerMode) return;

            PickedRecord = record;
            eventArgs.Cancel = false;
            eventArgs.DataSource = record;
            OnAcceptClick(this, EventArgs.Empty);
        }
    }
}
