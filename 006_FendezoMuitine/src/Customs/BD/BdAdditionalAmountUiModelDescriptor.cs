/*
 * Lays out the amount form from the controller's controls: the prompt, amount and unit on one row,
 * then a separator headed with information about the good, then the labelled item number and code.
 * Reading each controller property here builds its lazy control.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Bd
{
    public class BdAdditionalAmountUiModelDescriptor : UiModelDescriptor<BdAdditionalAmountUiModelController>
    {
        public BdAdditionalAmountUiModelDescriptor(BdAdditionalAmountUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            // Papildomas matas, kelintam daiktui priklauso.
            Add(controller.PromptCaptionBox).Add(controller.AmountTextBox).Add(controller.UnitCaptionBox);
            Add(new UiModelGroupSeparator(Lang.GetString("InfoAboutGood")));
            // UiModelNextLine moves the code label onto its own row.
            Add(Lang.GetString("ItemNo"), 1).Add(controller.GoodNoCaptionBox).Add(new UiModelNextLine());
            Add(Lang.GetString("KpnKodas") + ":", 1).Add(controller.GoodCodeCaptionBox);
        }
    }
}
