/*
 * Builds three text-box controls for the D441, D442 and D443 text fields of a BDGood row and
 * exposes them through read-only properties. Each control is created lazily, on the first read of
 * its property. It is made by one factory call bound to the matching field, then set to be
 * resizable and to fill its container. The Lazy wrappers are assigned only in InitializeControls.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Customs.BD.Goods;
using System;
using static Fendezo.Klevas.Lang;
using static Fendezo.Muitine.Core.Controls.ClearableComboBox;
using static Fendezo.Muitine.Core.Controls.MuitineDateTimePicker;
using static Fendezo.Muitine.Core.CommonFormCaptions;

namespace Fendezo.Muitine.Customs.Bd.D44AdditionalInfo
{
    public partial class AdditionalD44UiModelController : MuitineUiModelController<BDGood>
    {
        /// <summary>
        /// These are null until InitializeControls assigns them, so reading D441 to D443 before
        /// then throws NullReferenceException.
        /// </summary>
        private Lazy<IUiBindableControl> d441, d442, d443;

        public AdditionalD44UiModelController() { }
        public AdditionalD44UiModelController(Factory factory, BDGood dataSource) : base(factory, dataSource){}

        public IUiBindableControl D441 => d441.Value;
        public IUiBindableControl D442 => d442.Value;
        public IUiBindableControl D443 => d443.Value;

        #region Инициализация

        protected override void InitializeControls()
        {
            base.InitializeControls();

            // The lambda reads DataSource only on the first read of D441. The control therefore
            // binds to whichever row DataSource holds at that moment, not at this call.
            d441 = new Lazy<IUiBindableControl>(() =>
            {
                var uiControl = GetDocumentDisplayLengthTextBox(DataSource.D441Text, 10, 100);
                uiControl.Resizable = true;
                uiControl.UiDockStyle = UiDockStyle.Fill;

                return uiControl;
            });

            d442 = new Lazy<IUiBindableControl>(() =>
            {
                var uiControl = GetDocumentDisplayLengthTextBox(DataSource.D442Text, 10, 100);
                uiControl.Resizable = true;
                uiControl.UiDockStyle = UiDockStyle.Fill;

                return uiControl;
            });

            d443 = new Lazy<IUiBindableControl>(() =>
            {
                var uiControl = GetDocumentDisplayLengthTextBox(DataSource.D443Text, 10, 100);
                uiControl.Resizable = true;
                uiControl.UiDockStyle = UiDockStyle.Fill;

                return uiControl;
            });
        }
        #endregion Инициализация
    }
}
