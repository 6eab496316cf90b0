using System.Collections.Generic;
using System.Drawing;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls.Forms;

namespace Fendezo.Muitine.Mdas.Messages
{
    /// <summary>
    /// The trader log records (MdasQuery); a record opens in the message preview.
    /// </summary>
    public class MdasListUiModelDescriptor : MuitineUiModelListDescriptor
    {
        public MdasListUiModelDescriptor() : base(new MdasQuery())
        {
        }

        protected override IUiModelController GetController(IOrmDataRow dataEngine)
        {
            return new MdasPreviewUiModelController(Factory, dataEngine);
        }

        protected override UiModelForm GetUiModelForm(IUiModelController controller, Rectangle rectangle, IList<IUiListColumn> columns)
        {
            // The preview's panels have no size of their own: the window gets one.
            var form = new MdasPreviewUiModelForm(controller as MdasPreviewUiModelController) { InitialSize = new Size(1000, 700) };
            form.Initialize(controller, false);
            return form;
        }
    }
}
