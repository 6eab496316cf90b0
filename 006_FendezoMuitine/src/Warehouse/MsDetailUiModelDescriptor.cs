/*
 * A base descriptor for detail edit models that provides helpers for laying controls into a table
 * row by row and for building borderless caption labels. It also exposes two flags: one derived
 * from the current MsDetail's head document, and one from warehouse module settings.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Core.Application;

namespace Fendezo.Muitine.Warehouse
{
    public class MsDetailUiModelDescriptor<T> : UiModelDescriptor<T> where T : IUiModelController, new()
    {
        /// <summary>
        /// Next column index for AddControlToTable, kept across calls so that successive controls
        /// fill a row left to right until the counter is reset.
        /// </summary>
        private int columntNumber = 0;

        public MsDetailUiModelDescriptor(T controller) : base(controller)
        { }

        public MsDetailUiModelDescriptor() : base() { }

        private WarehouseModule WhModule => MuitineApplication.Environment.WarehouseModule;

        private MsDetail dataSource => controller?.OrmDataRow as MsDetail;

        /// <summary>
        /// False when the detail or its head is missing, because null does not equal true.
        /// </summary>
        protected bool ShowDestinationCountryPicker => dataSource?.HeadDocument?.StorageProcedure.InList(WarehouseProcedure.Released, WarehouseProcedure.Deposited) == true;
        
        /// <summary>
        /// True when _MSval_iv is 0, or when _MSval_iv is 1 and _MSval_viv is 2.
        /// </summary>
        protected bool IsValueSetInCurrency => WhModule._MSval_iv.Value == 0 || ((WhModule._MSval_iv.Value == 1) && (WhModule._MSval_viv.Value == 2));

        protected void AddControlToTable(IUiInputContainer tableLayout, IUiControl control, int rowNumber, bool startFromFirstColumn = false)
        {
            // For example, calls with startFromFirstColumn set to true, then false, then false
            // place controls in columns 0, 1 and 2 of the given row.
            if (startFromFirstColumn)
                columntNumber = 0;

            tableLayout.Set(control, columntNumber, rowNumber);

            columntNumber++;
        }

        protected IUiControl GetLabelControl(string caption, int width = 50)
        {
            IUiControl label = Factory.UserInterface.TextBoxes.CaptionTextBox;
            label.Text = caption;
            label.Width = width;
            label.UiBorderStyle = UiBorderStyle.None;

            return label;
        }
    }
}
