/*
 * Supplies the notification bar's controller, built on the UI system's factory with a new
 * SimpleDataRow as its data.
 */
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Muitine.Core.Document
{
    public class MuitineNotificationUiModelController : MuitineUiModelController<SimpleDataRow>
    {
        public MuitineNotificationUiModelController():base(UiSystem.Instance.Factory, new SimpleDataRow()) { }
    }
}
