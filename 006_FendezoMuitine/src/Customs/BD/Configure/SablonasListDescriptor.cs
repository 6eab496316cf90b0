/*
 * Lays out the controller's box check boxes after the base components, inserting a row break
 * before every fourth box.
 */
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Customs.Bd.Configure
{
    public class SablonasListDescriptor : UiModelDescriptor<SablonasListUiModelController>
    {
        public SablonasListDescriptor()
        {
        }

        public SablonasListDescriptor(SablonasListUiModelController controller)
            : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            // The base components are added first, so the boxes always follow them.
            base.InitializeComponents();

            // Four boxes a line.
            for (int i = 0; i < Controller.BoxControls.Count; i++)
            {
                // i > 0 keeps a break off the very first box; with ten boxes, breaks fall before
                // indices 4 and 8, giving rows of 4, 4 and 2.
                if (i > 0 && i % 4 == 0)
                    Add(new UiModelNextLine(), false);
                Add(Controller.BoxControls[i]);
            }
        }
    }
}
