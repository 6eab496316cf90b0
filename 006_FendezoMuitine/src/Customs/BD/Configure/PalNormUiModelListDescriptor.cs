/*
 * Lists pal_norm rows in three columns (from date, to date, rate) and, when a row is opened,
 * builds an edit-mode PalNormUiModelController for it and a PalNormUiModelDescriptor to show that
 * controller.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Customs.KompPalukanuNormos;

namespace Fendezo.Muitine.Customs.Bd.Configure
{
    /// <summary>
    /// List of the interest rate periods (pal_norm rows); a row is edited in PalNormUiModelController.
    /// </summary>
    public class PalNormUiModelListDescriptor : ReferenceListUiModelDescriptor<pal_norm>
    {
        public PalNormUiModelListDescriptor(IOrmActionCollection list) : base(list)
        {
        }

        /// <summary>
        /// Each opened row gets its own controller, created already in edit mode and sharing this
        /// list's Factory.
        /// </summary>
        protected override IUiModelController GetController(IOrmDataRow dataRow) =>
                new PalNormUiModelController(Factory, dataRow as pal_norm) { IsEditMode = true };

        public override IUiModelDescriptor GetEditUiModelDescriptor(IUiModelController controller)
        {
            var descriptor = new PalNormUiModelDescriptor(controller as PalNormUiModelController);
            // The edit descriptor is initialized with the same Factory as the list before it is
            // handed back.
            descriptor.Initialize(Factory);
            return descriptor;
        }

        protected override void InitializeComponent()
        {
            base.InitializeComponent();

            Columns.Add(new UiListColumn(Lang.GetString("DataNuo"), "nuo", QueryFieldType.Date, 80));
            Columns.Add(new UiListColumn(Lang.GetString("iki"), "iki", QueryFieldType.Date, 80));
            Columns.Add(new UiListColumn(Lang.GetString("Norma"), "delsp", default(QueryFieldType), 80) { IsFullWidthColumn = true });
        }
    }
}
