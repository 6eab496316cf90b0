using Fendezo.Klevas;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Core.Messages
{
    /// <summary>
    /// The answer to a supplementary request (SUP) of MDAS, filled from the request.
    /// </summary>
    public class SupaUiModelForm : NewMdasMessageUiModelForm
    {
        public SupaUiModelForm(NewMdas document) : base(document, controller => new SupaUiModelDescriptor(controller))
        {
        }

        protected override string GetCaption()
        {
            return Lang.GetString("SupaMessage");
        }
    }
}
