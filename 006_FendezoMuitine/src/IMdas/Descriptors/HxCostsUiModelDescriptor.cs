/*
 * Lays out a bordered costs group on a document controller: an amount box, a currency picker, then
 * the document caption control at a caller-chosen x.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.IMdas.List;
using System.Drawing;
using System.Text;

namespace Fendezo.Muitine.IMdas.Descriptors
{
    public class HxCostsUiModelDescriptor : HxBorderUiModelDescriptor
    {
        private int borderWidth;

        public HxCostsUiModelDescriptor(HxDocumentUiModelController controller, int borderWidth=0) : base(controller) 
        {
            this.borderWidth = borderWidth;
        }

        public HxCostsUiModelDescriptor() : base() { }

        protected override void InitializeComponents()
        {
            this.Caption = Fendezo.Klevas.Lang.GetString("TransportoIslaidos");
            base.InitializeComponents();
            // Zero, the default of both constructors, becomes 201; any other value is kept.
            if (borderWidth == 0) borderWidth = 201;
            Add(controller.CostsAmountTextBox, new Rectangle(2, 19, 55, 19));
            Add(controller.CostsCurrencyPicker, new Rectangle(59, 19, 45, 19));

            // The boxes end at x 104 (59 + 45); y 37 is the row's bottom (19 + 18).
            Add(controller.GetDocumentCaption("  ",2), new Rectangle(borderWidth, 37, 1, 2));
        }
    }
}
