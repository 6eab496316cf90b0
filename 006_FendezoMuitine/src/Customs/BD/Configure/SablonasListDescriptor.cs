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
    }
}
