using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Core.Controls.Forms;
using System.Collections.Generic;
using System.Drawing;

namespace Fendezo.Muitine.Dtar
{
    /// <summary>
    /// Shared base for detail lists. It reapplies default filters on every load and opens rows
    /// through DtarDetailUiModelController.
    /// </summary>
    public abstract class DtarDetailListUiModelDescriptorBase : MuitineUiModelListDescriptor
    {
        public DtarDetailListUiModelDescriptorBase(QueryTemplateCore template) : base(template) {}

        protected override IUiGridHeaderControl GetGridHeaderControl()
        {
            // No header by default. Subclasses supply their own.
            return null;
        }

        public override void PerformListDataLoad()
        {
            // Default filters are rebuilt before every load, with null parameters.
            DefineDefaultFilter(null);
            base.PerformListDataLoad();
        }

        protected override IUiModelController GetController(IOrmDataRow dataSource)
        {
            (dataSource as DtarDetail).IsInteractiveMode = true;
            // The row is switched to interactive mode before the controller gets it. A source that
            // is not a DtarDetail throws here.
            return new DtarDetailUiModelController(Factory, dataSource);
        }

        /// <summary>
        /// Rows open in the detail edit form, in both the register and a shipment's own list.
        /// </summary>
        protected override UiModelForm GetUiModelForm(IUiModelController controller, Rectangle rectangle, IList<IUiListColumn> columns)
        {
            var form = new DtarDetailEditUiModelForm(rectangle);
            form.Initialize(controller, false);
            // The save button is set to edit mode even though the register itself does not allow
            // creating rows.
            form.SaveButton.IsEditMode = true;
            return form;
        }


    }
}
