/*
 * Internal contract for a type that exposes a settable IMuitineControlsFactory for building its
 * controls.
 */
using Fendezo.Muitine.Core.Controls;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Customs.BD.BdBisListForm
{
    internal interface IMuitineControlsFactoryHolder
    {
        IMuitineControlsFactory ControlsFactory { get; set; }
    }
}
