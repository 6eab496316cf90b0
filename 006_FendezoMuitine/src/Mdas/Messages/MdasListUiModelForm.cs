using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Mdas.Messages
{
    /// <summary>
    /// The trader log: the declarations sent to the customs systems through the EMV gateway, with
    /// their state; a record opens its messages.
    /// </summary>
    public class MdasListUiModelForm<T> : DataListUiModelForm<T> where T : OrmEntityRow
    {
        public MdasListUiModelForm()
        {
        }

        protected override void SetFormCaption()
        {
            Text = Lang.GetString("EmVartai");
        }

        protected override UiModelBaseListDescriptor GetListDescriptor()
        {
            return new MdasListUiModelDescriptor();
        }
    }
}
