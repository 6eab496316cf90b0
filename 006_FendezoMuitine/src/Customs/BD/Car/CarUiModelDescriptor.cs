/*
 * Lays out the car data editing form from controls exposed by the controller. InitializeComponents
 * runs the base setup, then appends rows top to bottom. Each row starts with Add and continues
 * with chained Add calls, closed by a UiModelNextLine, so the order of the calls is the order on
 * screen. Label texts come from Lang.GetString, so they follow the current language. After the
 * separator, each detail row follows the same pattern: a label, an input, one of the L buttons,
 * and a bracketed tag.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas;

namespace Fendezo.Muitine.Customs.Bd.Car
{
    /// <summary>
    /// The generic argument types the inherited controller as CarUiModelController, which is why
    /// its car-specific controls can be read below without casts.
    /// </summary>
    public class CarUiModelDescriptor : UiModelDescriptor<CarUiModelController>
    {
        #region Constructors
        public CarUiModelDescriptor(CarUiModelController controller)
            : base(controller)
        {
        }


        public CarUiModelDescriptor()
            : base()
        {
        }
        #endregion


        #region [=== Overriden methods ===]


        /// <summary>
        /// The base method runs first, so the rows added here come after whatever the base adds.
        /// </summary>
        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            // Each row begins with the plain Add call, and every chained Add puts the next item on
            // that same row.
            Add(controller.GetLabelControl(Lang.GetString("GoodNo_")))
                .Add(controller.GoodNoTextBox);

            Add(controller.GetLabelControl(Lang.GetString("GoodCode_")))
                .Add(controller.GoodCodeTextBox)
                .Add(new UiModelNextLine());

            // Everything added after this group marker belongs to the group, up to the separator
            // further down.
            Add(new UiModelGroupSimple());

            Add(controller.CarTextOutputTextBox)
                .Add(controller.ClearTextOutputButton)
                .Add(new UiModelNextLine());

            // The auto-fill checkbox sits alone on its own row, between the output box and the
            // template box.
            Add(controller.AutoFillCaptionCheckBox)
                .Add(new UiModelNextLine());

            Add(controller.CarTextTemplateTextBox)
                .Add(controller.CopyDataToNameButton)
                .Add(new UiModelNextLine());

            Add(new UiModelGroupSeparator());

            // Brand and fuel type use a picker plus a description control, where the other rows
            // use a single input given the argument 2.
            Add(controller.GetLabelControl(Lang.GetString("CarBrandType_")))
                .Add(controller.CarBrandPicker)
                .Add(controller.CarBrandDescription)
                .Add(controller.L1Button)
                .Add("[L01]", 1)
                .Add(new UiModelNextLine());


            Add(controller.GetLabelControl(Lang.GetString("Model_")))
                .Add(controller.ModelTextBox, 2)

                .Add(controller.L2Button)
                .Add("[L02]", 1)
                .Add(new UiModelNextLine());

            Add(controller.GetLabelControl(Lang.GetString("Color_")))
                .Add(controller.ColorTextBox, 2)
                .Add(controller.L3Button)
                .Add("[L03]", 1)
                .Add(new UiModelNextLine());

            Add(controller.GetLabelControl(Lang.GetString("ReleaseYear_")))
                .Add(controller.YearTextBox, 2)
                .Add(controller.L4Button)
                .Add("[L04]", 1)
                .Add(new UiModelNextLine());

            // The body row starts with a container rather than a localized label, unlike every
            // other detail row.
            Add(controller.BodyWithButtonContainer)
                 .Add(controller.BodyTextAndCount, 2)
                 .Add(controller.L5Button)
                 .Add("[L05]", 1)
                 .Add(new UiModelNextLine());

            Add(controller.GetLabelControl(Lang.GetString("EngineNo_")))
                .Add(controller.EngineTextAndCount, 2)
                .Add(controller.L6Button)
                .Add("[L06]", 1)
                .Add(new UiModelNextLine());

            Add(controller.GetLabelControl(Lang.GetString("EngineCapacityCC_")))
                .Add(controller.CapasityOfEngineTextBox, 2)
                .Add(controller.L7Button)
                .Add("[L07]", 1)
                .Add(new UiModelNextLine());

            Add(controller.GetLabelControl(Lang.GetString("EnginePowerKW_")))
                .Add(controller.PowerOfEngineTextBox, 2)
                .Add(controller.L8Button)
                .Add("[L08]", 1)
                .Add(new UiModelNextLine());

            Add(controller.GetLabelControl(Lang.GetString("FuelType_")))
                .Add(controller.FuelPicker)
                .Add(controller.FuelDescription)
                .Add(controller.L9Button)
                .Add("[L09]", 1)
                .Add(new UiModelNextLine());


            // The last row has no UiModelNextLine after it, so nothing follows it in the layout.
            Add(controller.GetLabelControl(Lang.GetString("AdditionalInfo_")))
                .Add(controller.AdditionalInfoTextBox, 2)
                .Add(controller.L10Button)
                .Add("[L10]", 1)
                .Add(new UiModelNextLine());
        }
        #endregion
    }
}
