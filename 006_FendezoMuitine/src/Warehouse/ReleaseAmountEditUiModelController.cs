/*
 * Builds the edit controls for one release detail: three numeric boxes bound to its Amount,
 * AdditionalAmount and StatisticalValue fields, and a split button that is only created when first
 * read. GetControlByDataSource turns a column's data-source name into the matching control, so the
 * list can ask for a cell editor by name. InitializeControls must have run before any lookup,
 * because it fills the three box properties and the lazy button. A click on the split button is
 * raised again as the SplitDetail event, which the release list handles by splitting its selected
 * row.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Core.Document;
using System;
using System.Data;
using System.Text;
using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Muitine.Warehouse
{
    public class ReleaseAmountEditUiModelController : MuitineUiModelController<MsReleaseDetail>
    {
        /// <summary>
        /// The flat button, its tooltip, image and click handler are built only on the first read
        /// of SplitButtonLink. Reading it before InitializeControls fails because this field is
        /// still null.
        /// </summary>
        private Lazy<IUiBindableControl> splitButtonLink;

        public ReleaseAmountEditUiModelController() { }

        public ReleaseAmountEditUiModelController(Factory factory, MsReleaseDetail dataSource) : base(factory, dataSource) { }

        public ReleaseAmountEditUiModelController(Factory factory, IOrmDataRow dataSource) : base(factory, dataSource) { }

        public IUiBindableControl AmountEditBox { get; private set; }

        public IUiBindableControl AdditionalAmountEditBox { get; private set; }

        public IUiBindableControl StatisticalValueEditBox { get; private set; }

        internal string GetFormCaption() => "";

        public IUiBindableControl SplitButtonLink => this.splitButtonLink.Value;

        protected override IUiModelControl GetControlByDataSource(string dataSource)
        {
            // Names are compared ignoring case, so "amounttorelease" also resolves to
            // AmountEditBox. Any other name, including "Amount" itself, falls through to null.
            if (dataSource.Equals("AmountToRelease", StringComparison.OrdinalIgnoreCase))
                return GetControl("AmountToRelease", "", AmountEditBox, AmountEditBox);
            else if (dataSource.Equals("AdditionalAmountToRelease", StringComparison.OrdinalIgnoreCase))
                return GetControl("AdditionalAmountToRelease", "", AdditionalAmountEditBox, AdditionalAmountEditBox);
            else if (dataSource.Equals("StatisticalValue", StringComparison.OrdinalIgnoreCase))
                return GetControl("StatisticalValue", "", StatisticalValueEditBox, StatisticalValueEditBox);
            else if (dataSource.Equals("SplitButtonLink", StringComparison.OrdinalIgnoreCase))
                return GetControl("SplitButtonLink", "", SplitButtonLink, SplitButtonLink);
            return null;
        }

        protected override void InitializeControls()
        {
            // The base setup runs first; the bindings below use the inherited dataSource field.
            base.InitializeControls();

            this.AmountEditBox = this.Factory.UserInterface.NumberBoxes.QuantityTextBox;
            AmountEditBox.SetBinding(dataSource, "Amount");
            AmountEditBox.MaxLength = 75;

            this.AdditionalAmountEditBox = this.Factory.UserInterface.NumberBoxes.QuantityTextBox;
            AdditionalAmountEditBox.SetBinding(dataSource, "AdditionalAmount");
            AdditionalAmountEditBox.MaxLength = 75;

            this.StatisticalValueEditBox = this.Factory.UserInterface.MoneyBoxes.MoneyValueTextBox;
            StatisticalValueEditBox.SetBinding(dataSource, "StatisticalValue");
            StatisticalValueEditBox.MaxLength = 75;

            // Only the factory call is deferred here; the click handler is attached once, when the
            // Lazy first produces the control.
            this.splitButtonLink = new Lazy<IUiBindableControl>(() =>
            {
                var control = this.Factory.UserInterface.Buttons.FlatButton;
                control.ToolTipText = Lang.GetString("Split");
                control.BackgroundImage = Fendezo.Framework.Resources.BitmapResources.PlusAdd;
                control.Width = 45;
                control.MaxLength = 45;
                control.Click += SplitDetail_Click;
                return control;
            });
        }

        public event EventHandler SplitDetail;
        /// <summary>
        /// The button is passed on as sender, not this controller, and handlers such as the list's
        /// SplitDetail ignore both arguments.
        /// </summary>
        private void SplitDetail_Click(object sender, EventArgs e)
        {
            SplitDetail?.Invoke(sender, e);
        }
    }
}
