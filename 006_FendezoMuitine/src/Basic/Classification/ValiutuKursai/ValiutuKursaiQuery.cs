/*
 * Defines the valiuta grid query with id VALIUTUKURSAI and four columns. KURSASEUR is editable in
 * place through a currency-rate text box, and rows whose RED_USR equals "T" are tinted pink.
 */
using System;
using System.Drawing;

namespace Fendezo.Muitine.Basic.Classification.ValiutuKursai
{
    public class ValiutuKursaiQuery : Klevas.Core.Query.QueryViewTemplate<valiuta>
    {
        protected override void SetKeyInfo()
        {
            base.SetKeyInfo();
            QueryId = "VALIUTUKURSAI";
        }

        protected override void DefaultItems()
        {
            base.DefaultItems();
            (Items["KURSASEUR"] as Klevas.Core.Query.TemplateField).IsEditable = true;
            (Items["KURSASEUR"] as Klevas.Core.Query.TemplateField).BindableControlGetter = GetKursTextBox;
        }

        /// <summary>
        /// With a cell, the cell's value is copied into the factory's CurrencyRateTextBox; with
        /// null, the box is returned as the factory gives it.
        /// </summary>
        private Klevas.Core.Controls.IUiBindableControl GetKursTextBox(Klevas.Core.Controls.Grid.UiGridCell cellInfo)
        {
            Klevas.Core.Controls.IUiBindableControl res = Klevas.Core.Application.UiSystem.Instance.Factory.UserInterface.MoneyBoxes.CurrencyRateTextBox;
            if (cellInfo != null)
                res.BindValue = cellInfo.CellValue;
            return res;
        }

        /// <summary>
        /// The base is not called, so these four columns, with PAVAD filling the remaining width,
        /// are the entire default layout.
        /// </summary>
        protected override void DefaultSetting(Klevas.Core.Query.QuerySettingCore setting)
        {
            setting.Columns.Add(new Klevas.Core.Query.ColumnItem(setting, Fields["KODAS"], 50));
            setting.Columns.Add(new Klevas.Core.Query.ColumnItem(setting, Fields["KURSASEUR"], 120));
            setting.Columns.Add(new Klevas.Core.Query.ColumnItem(setting, Fields["DATA"], 70));
            setting.Columns.Add(new Klevas.Core.Query.ColumnItem(setting, Fields["PAVAD"], 300) { IsFullWidthColumn = true });
            setting.IsQuickFilterHidden = true;
        }

        protected override void DefineFormatters()
        {
            base.DefineFormatters();
            Klevas.Core.Query.FormatExpression red_user = new Klevas.Core.Query.FormatExpression(this, Klevas.Lang.GetString("RedaguotaVartotojo"), new Klevas.Core.Controls.CellFormat(null, System.Drawing.Color.Pink));
            red_user.Add(new Klevas.Core.Query.FilterExpression(null, Fields["RED_USR"], "=", new Klevas.Core.Query.FilterValue("T")));
            CellFormatter.Add(red_user);
        }

        /// <summary>
        /// The empty starting handler keeps the event non-null even when nothing has subscribed.
        /// </summary>
        public event EventHandler UpdateRowValues = (a, b) =>
        {
        };
    }
}
