/*
 * Returns the form caption for the D44 additional-info controller as a localized string looked up
 * by its resource key.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using static Fendezo.Muitine.Core.CommonFormCaptions;

namespace Fendezo.Muitine.Customs.Bd.D44AdditionalInfo
{
    public partial class AdditionalD44UiModelController
    {
        internal string GetFormCaption() => Lang.GetString("D44AdditionalInfo");
    }
}
