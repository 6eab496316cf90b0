/*
 * Adds the three pal_norm controls from PalNormUiModelController in the order nuo, iki, norma;
 * each Add reads a controller property, which creates and binds that control lazily.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Customs.EUR1;

namespace Fendezo.Muitine.Customs.KompPalukanuNormos 
{
    public class PalNormUiModelDescriptor : UiModelDescriptor<PalNormUiModelController>
    {

        public PalNormUiModelDescriptor(PalNormUiModelController controller) : base(controller)
        {

        }

        public PalNormUiModelDescriptor() : base()
        {
        }

       

        protected override void InitializeComponents()
        {
            Add(controller.NuoTextBox);
            Add(controller.IkiTextBox);
            Add(controller.NormaTextBox);
        }

    }


}
