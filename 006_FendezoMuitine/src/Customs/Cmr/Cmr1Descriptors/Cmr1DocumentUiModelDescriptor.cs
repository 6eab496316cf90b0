/*
 * Assembles the first CMR layout from the BlankName control and six part descriptors, each placed
 * at a point on the page. The two parts below the goods part move up by 22 pixels for every unit
 * by which the blank's GoodsCount falls below 15.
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

namespace Fendezo.Muitine.Customs.Cmr.Cmr1Descriptors
{
    public class Cmr1DocumentUiModelDescriptor : MuitineDocumentUiModelDescriptor<CmrDocumentUiModelController>
    {
        public Cmr1DocumentUiModelDescriptor() : base() { }
        public Cmr1DocumentUiModelDescriptor(CmrDocumentUiModelController controller) : base(controller) { }
        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            this.Add(controller.BlankName, new Point(250, 0));
            this.Add(new Cmr11aPartUiModelDescriptor(controller), new Point(0, 30));
            this.Add(new Cmr11cPartUiModelDescriptor(controller), new Point(388, 30));
            this.Add(new Cmr11bPartUiModelDescriptor(controller), new Point(388, 84));
            // With GoodsCount 15, this part sits at 811. That equals the goods part's 466, plus
            // its first-row offset of 15, plus 15 rows of 22. With GoodsCount 10, it moves to 811
            // - 5 × 22 = 701.
            this.Add(new Cmr12bPartUiModelDescriptor(controller), new Point(0, 811 - (15 - controller.DataSource.Header.CmrType.GetBlankInfo().GoodsCount) * 22));
            this.Add(new Cmr13aPartUiModelDescriptor(controller), new Point(0, 991 - (15 - controller.DataSource.Header.CmrType.GetBlankInfo().GoodsCount) * 22));
            this.Add(new Cmr12aPartUiModelDescriptor(controller), new Point(0, 466));
        }
    }
}
