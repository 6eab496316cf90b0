using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Customs.Bd.D44AdditionalInfo;

namespace Fendezo.Muitine.Customs.BD.TemporaryData
{
    /// <summary>
    /// The description boxes of box 44 for the statement the name of a subclass gives; their texts
    /// come from the statement's description rows.
    /// </summary>
    public abstract class D44StatementUiModelDescriptor : UiModelDescriptor<AdditionalD44UiModelController>
    {
        protected D44StatementUiModelDescriptor(AdditionalD44UiModelController controller) : base(controller)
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
