using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Customs.Bd.D44AdditionalInfo;

namespace Fendezo.Muitine.Customs.BD.TemporaryData
{
    /// <summary>
    /// The description boxes of box 44 for the statement the name gives; their texts come from
    /// the statement's description rows.
    /// </summary>
    public class D44EK224417UiModelDescriptor : UiModelDescriptor<AdditionalD44UiModelController>
    {
        public D44EK224417UiModelDescriptor(AdditionalD44UiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            Add(controller.D441)
            .Add(new UiModelNextLine());
            Add(controller.D442)
            .Add(new UiModelNextLine());
            Add(controller.D443);
        }
    }
}
