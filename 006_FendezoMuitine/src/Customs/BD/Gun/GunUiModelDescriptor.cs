/*
 * Lays out the gun edit form. Each row is a label and one of the controller's controls, and
 * UiModelNextLine ends the row. A simple group starts before the good name, and the serial-number
 * list is added last.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.BD.TemporaryData;

namespace Fendezo.Muitine.Customs.Bd.Gun
{
    /// <seealso cref="Fendezo.Klevas.Core.Controls.UiModelDescriptor{DataSource}" />
    public class GunUiModelDescriptor : UiModelDescriptor<GunUiModelController>
    {
        /// <summary>
        /// Passes the controller to the base class. InitializeComponents reads it through the
        /// inherited controller field.
        /// </summary>
        public GunUiModelDescriptor(GunUiModelController controller) : base(controller)
        { }

        /// <summary>
        /// Sets no controller, so InitializeComponents depends on the base supplying one.
        /// </summary>
        public GunUiModelDescriptor() { }
        protected override void InitializeComponents()
        {
            // The base setup runs before any rows are added.
            base.InitializeComponents();

            //GoodNo
            Add(controller.GetLabelControl(Lang.GetString("GoodNo_")))
                .Add(controller.GoodNoTextBox);

            //GoodFullCode
            Add(controller.GetLabelControl(Lang.GetString("GoodCode_")))
                .Add(controller.GoodCodeTextBox)
                .Add(new UiModelNextLine());

            //Good description
            Add(new UiModelGroupSimple());

            //GoodName
            Add(controller.GetLabelControl(Lang.GetString("ShortGoodName_")))
                .Add(controller.GoodNameEditBox)
                .Add(new UiModelNextLine());
            //gun category
            Add(controller.GetLabelControl(Lang.GetString("Category_")))
                .Add(controller.CategoryTextBox)
                .Add(new UiModelNextLine());
            //gun type
            Add(controller.GetLabelControl(Lang.GetString("Type_")))
                .Add(controller.TypeTextBox)
                .Add(new UiModelNextLine());
            //gun model
            Add(controller.GetLabelControl(Lang.GetString("Model_")))
                .Add(controller.ModelTextBox)
                .Add(new UiModelNextLine());
            //gun calibre
            Add(controller.GetLabelControl(Lang.GetString("Calibre_")))
                .Add(controller.CalibreTextBox)
                .Add(new UiModelNextLine());
            //gun additional info
            Add(controller.GetLabelControl(Lang.GetString("AdditionalInfo_")))
                .Add(controller.AdditionalInfoTextBox)
                .Add(new UiModelNextLine());

            // Reading SerialsListContainer here builds the serial list descriptor and its
            // fixed-size grid.
            Add(controller.SerialsListContainer, 2);
        }
    }
}
