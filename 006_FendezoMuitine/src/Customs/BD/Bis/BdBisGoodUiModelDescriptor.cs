/*
 * Composes the BIS good form from part descriptors at fixed offsets inside a custom border panel.
 * Part 11 sits at the origin, 12 at (475,0), 14 below it at y 34 and 13 at y 153. The two tax
 * parts are added only when a condition holds.
 */
using System.Drawing;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Klevas.Core.Controls;
namespace Fendezo.Muitine.Customs.Bd.Bis
{
    public class BdBisGoodUiModelDescriptor : AbstractBisGoodUiModelDescriptor
    {
        public BdBisGoodUiModelDescriptor(BdBisGoodUiModelController controller) : base(controller)
        {
        }

        public BdBisGoodUiModelDescriptor()
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            Add(new Bis12UiModelDecriptor(controller), new Point(475, 0));
            Add(new Bis11UiModelDecriptor(controller), new Point(0, 0));
            Add(new Bis13UiModelDecriptor(controller), new Point(0, 153));
            Add(new Bis14UiModelDecriptor(controller), new Point(475, 34));
            // The tax parts appear when the good has a taxes part, or in one-item mode when D47S
            // is editable. The check runs only while components are initialized.
            if (controller.DataSource.HasTaxesPart || (controller.DataSource.Bd.Navigator.IsOneItemMode && controller.DataSource.D47.D47S.IsEditable))
            {
                Add(new Bis15UiModelDecriptor(controller), new Point(0, 238));
                Add(new Bis16UiModelDecriptor(controller), new Point(34, 238));
            }
        }

        protected override IUiContainer CreateContainerControl()
        {
            return base.Factory.UserInterface.Containers.CustomBorderPanel;
        }
    }
}
