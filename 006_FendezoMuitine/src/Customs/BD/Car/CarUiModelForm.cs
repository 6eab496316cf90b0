/*
 * Shows the car record edit dialog. The constructor hands the base a function that builds a
 * CarUiModelDescriptor from a controller. GetController prepares the record and that controller.
 * GetControl locks the window size.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.Bd.Car;
using Fendezo.Muitine.Core.Controls.Forms;
using System.Drawing;


namespace Fendezo.Muitine.Customs.Bd.Car
{
    public class CarUiModelForm : MuitineEditForm
    {
        #region [=== Constructors ===]

        public CarUiModelForm()
            : base((IUiModelController controller) =>
            {
                // The as-cast gives a null controller if the base passes a controller of any other
                // type.
                return new CarUiModelDescriptor(controller as CarUiModelController);
            }
            )
        {
            Text = Lang.GetString("FillCarData");

        }
        #endregion

        protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
        {
            // The data source must be a Car, because any other type makes this as-cast null and
            // the BeginEdit call fail.
            Fendezo.Muitine.Customs.BD.Goods.Car car = dataSource as Fendezo.Muitine.Customs.BD.Goods.Car;
            car.BeginEdit();

            CarUiModelController controller = new CarUiModelController(factory, car);
            controller.IsEditMode = true;
            return controller;
        }


        public override IUiControl GetControl()
        {
            IUiControl result = base.GetControl();
            // The minimum and maximum are set to the same value, so the window stays at 610 by 555
            // and cannot be resized.
            Size size = new Size(610, 555);
            result.Size = size;
            result.MinimumSize = size;
            result.MaximumSize = size;
            return result;
        }
        protected override void InitializeComponent()
        {
            base.InitializeComponent();
            CloseOnEscape = true;
        }
    }
}
