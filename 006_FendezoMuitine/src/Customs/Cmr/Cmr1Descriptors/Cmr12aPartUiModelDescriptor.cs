/*
 * Draws one row of four good controls for each entry in GoodsForForm over the CmrPart12a
 * background. Each row has two text columns and two numeric columns with three decimal digits.
 */
using System.Drawing;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Resources;

namespace Fendezo.Muitine.Customs.Cmr.Cmr1Descriptors
{
    public class Cmr12aPartUiModelDescriptor : MuitineDocumentPartUiModelDescriptor<CmrDocumentUiModelController>
    {
        public Cmr12aPartUiModelDescriptor(CmrDocumentUiModelController controller) : base(controller) { }
        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            this.BackgroundImage = BitmapResources.CmrPart12a;
            // Rows start at y 15 and advance by 22 pixels, a 21-pixel box plus a 1-pixel gap, so
            // the third good sits at 15 + 2 × 22 = 59. An empty goods list leaves only the
            // background.
            int top = 15;
            foreach (var cmrGood in controller.DataSource.GoodsForForm)
            {
                Add(controller.GetGoodControl(cmrGood.C06.C06K, width: 456, fontSize: 11, isTextBox: true, isNumberBox: false, decimalDigits: 2), new Rectangle(2, top, 456, 21));

                Add(controller.GetGoodControl(cmrGood.C10.C10S, width: 89, fontSize: 10, isTextBox: true, isNumberBox: false, decimalDigits: 2), new Rectangle(467, top, 89, 21));

                Add(controller.GetGoodControl(cmrGood.C11.C11BR, width: 95, fontSize: 11, isTextBox: false, isNumberBox: true, decimalDigits: 3), new Rectangle(566, top, 95, 21));

                Add(controller.GetGoodControl(cmrGood.C12.C12T, width: 97, fontSize: 11, isTextBox: false, isNumberBox: true, decimalDigits: 3), new Rectangle(672, top, 97, 21));

                top += 22;
            }

        }
    }
}
