/*
 * Builds the controls for an edit form that asks for one amount: a prompt caption, a quantity box
 * and a unit caption, plus two captions that identify the good. InitializeControls only wraps each
 * control's construction in a Lazy, so a control is built the first time its property is read,
 * which happens when the descriptor lays out the form. IsEditMode always reads true, whatever
 * value is assigned.
 */
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.TemporaryData;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls;
using System;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Customs.Bd
{
    public class BdAdditionalAmountUiModelController : MuitineUiModelController<BDDocumentBase>
    {
        private Lazy<IUiControl> promptCaptionBox;

        private Lazy<IUiControl> amountTextBox;

        private Lazy<IUiControl> unitCaptionBox;

        private Lazy<IUiControl> goodNoCaptionBox;

        private Lazy<IUiControl> goodCodeCaptionBox;

        public IUiControl PromptCaptionBox { get => promptCaptionBox.Value; }

        public IUiControl AmountTextBox { get => amountTextBox.Value; }

        public IUiControl UnitCaptionBox { get => unitCaptionBox.Value; }

        public IUiControl GoodNoCaptionBox { get => goodNoCaptionBox.Value; }

        public IUiControl GoodCodeCaptionBox { get => goodCodeCaptionBox.Value; }

        /// <summary>
        /// The text comes from the localized string table, and the form sets it as its window title
        /// after it loads.
        /// </summary>
        internal string GetFormCaption() => Lang.GetString("kiekis");

        public BdAdditionalAmountUiModelController()
        {
        }

        /// <summary>
        /// The data source is cast with as, so an item that is not a BDDocumentBase reaches the
        /// base constructor as null.
        /// </summary>
        public BdAdditionalAmountUiModelController(Factory factory, IAmountFormItem dataSource)
          : base(factory, dataSource as BDDocumentBase)
        {
        }

        protected override void InitializeControls()
        {
            base.InitializeControls();

            // The lambdas read dataSource and Factory only when a property is first read, not
            // during this initialization.
            promptCaptionBox = new Lazy<IUiControl>(() => GetBindableControl(dataSource, "Prompt", new Func<IUiBindableControl>(() => Factory.UserInterface.TextBoxes.CaptionTextBox), new System.Drawing.Size(0, 0), true));
            // If the data source is not a SupplementaryUnit, the conditional access passes null
            // instead of a Quantity item.
            amountTextBox = new Lazy<IUiControl>(() => GetDocumentNumberTextBox((dataSource as SupplementaryUnit)?.Quantity, 0, 150));
            unitCaptionBox = new Lazy<IUiControl>(() => GetBindableControl(dataSource, "PromptUnit", new Func<IUiBindableControl>(() => Factory.UserInterface.TextBoxes.CaptionTextBox), new System.Drawing.Size(0, 0), true));

            // This caption and the next show the good the amount belongs to; they are bound by
            // property name, like the prompt.
            goodNoCaptionBox = new Lazy<IUiControl>(() => GetBindableControl(dataSource, "D321", new Func<IUiBindableControl>(() => Factory.UserInterface.TextBoxes.CaptionTextBox), new System.Drawing.Size(0, 0), true));
            goodCodeCaptionBox = new Lazy<IUiControl>(() => GetBindableControl(dataSource, "GoodCode", new Func<IUiBindableControl>(() => Factory.UserInterface.TextBoxes.CaptionTextBox), new System.Drawing.Size(0, 0), true));
        }

        /// <summary>
        /// Automatiškai aktyvina visų formos valdiklių redagavimo būseną.
        /// Ar formos valdikliai yra redaguojami.
        /// </summary>
        public override bool IsEditMode { get => true; set => base.IsEditMode = value; }
    }
}
