/*
 * Assembles the whole CMR form from its part descriptors, all sharing one controller, at fixed
 * page offsets, and places the blank name at the top. The three parts below the goods grid move up
 * by 22 pixels for every goods row that the blank type holds below fifteen. Tab order is then set
 * on the first seven entries of ControlsList.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class Cmr0DocumentUiModelDescriptor : MuitineDocumentUiModelDescriptor<CmrDocumentUiModelController>
    {
        public Cmr0DocumentUiModelDescriptor()
        {
        }

        public Cmr0DocumentUiModelDescriptor(CmrDocumentUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            Add(new Cmr01cPartUiModelDescriptor(controller), new System.Drawing.Point(388, 20));
            Add(new Cmr01aPartUiModelDescriptor(controller), new System.Drawing.Point(0, 20));
            Add(new Cmr01bPartUiModelDescriptor(controller), new System.Drawing.Point(388, 138));
            // With 15 goods rows no shift applies, and the grid starting at 493 ends at 493 + 21 +
            // 15 × 22 = 844. With a GoodsCount of 10 the shift is (15 - 10) × 22 = 110, which
            // gives 734.
            Add(new Cmr02bPartUiModelDescriptor(controller), new System.Drawing.Point(0, 844 - (15 - controller.DataSource.Header.CmrType.GetBlankInfo().GoodsCount) * 22));
            Add(new Cmr03aPartUiModelDescriptor(controller), new System.Drawing.Point(0, 1026 - (15 - controller.DataSource.Header.CmrType.GetBlankInfo().GoodsCount) * 22));
            Add(new Cmr03bPartUiModelDescriptor(controller), new System.Drawing.Point(0, 1244 - (15 - controller.DataSource.Header.CmrType.GetBlankInfo().GoodsCount) * 22));
            Add(new Cmr02aPartUiModelDescriptor(controller), new System.Drawing.Point(0, 493));

            Add(controller.BlankName, new System.Drawing.Point(250, 0));

            ((ControlsList[0] as IUiControl).TabIndex) = 0;
            ((ControlsList[1] as IUiControl).TabIndex) = 1;
            ((ControlsList[2] as IUiControl).TabIndex) = 2;
            ((ControlsList[3] as IUiControl).TabIndex) = 4;
            ((ControlsList[4] as IUiControl).TabIndex) = 5;
            ((ControlsList[5] as IUiControl).TabIndex) = 6;
            ((ControlsList[6] as IUiControl).TabIndex) = 3;
        }
    }
}
