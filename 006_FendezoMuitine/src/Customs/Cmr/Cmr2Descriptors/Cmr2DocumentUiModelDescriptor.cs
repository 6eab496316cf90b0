/*
 * Assembles the second CMR layout from the BlankName control and seven part descriptors placed at
 * points on the page. The parts are not added in vertical order: the 21c part lands above the 21a
 * part. The three parts below the goods part shift upward when the blank's GoodsCount is below 15.
 */
using System.Drawing;
using System.Net.Mail;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Query;
using Fendezo.Muitine.Resources;

namespace Fendezo.Muitine.Customs.Cmr.Cmr2Descriptors
{
    public class Cmr2DocumentUiModelDescriptor : MuitineDocumentUiModelDescriptor<CmrDocumentUiModelController>
    {

        public Cmr2DocumentUiModelDescriptor() : base() { }
        public Cmr2DocumentUiModelDescriptor(CmrDocumentUiModelController controller) : base(controller) { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            this.Add(controller.BlankName, new Point(200, 0));
            this.Add(new Cmr21aPartUiModelDescriptor(controller), new Point(0, 157));
            this.Add(new Cmr21cPartUiModelDescriptor(controller), new Point(0, 40));
            this.Add(new Cmr21bPartUiModelDescriptor(controller), new Point(0, 279));
            // Each shift is (15 - GoodsCount) × 22 pixels. With GoodsCount 12, the 23a part moves
            // from 726 to 726 - 66 = 660, and the 23b and 23c parts move by the same 66.
            this.Add(new Cmr23aPartUiModelDescriptor(controller), new Point(0, 726 - (15 - controller.DataSource.Header.CmrType.GetBlankInfo().GoodsCount) * 22));
            this.Add(new Cmr23bPartUiModelDescriptor(controller), new Point(0, 820 - (15 - controller.DataSource.Header.CmrType.GetBlankInfo().GoodsCount) * 22));
            this.Add(new Cmr23cPartUiModelDescriptor(controller), new Point(0, 952 - (15 - controller.DataSource.Header.CmrType.GetBlankInfo().GoodsCount) * 22));
            this.Add(new Cmr22aPartUiModelDescriptor(controller), new Point(0, 380));
        }


    }
}
