/*
 * Creates a LangelEditorBase bound to the given application environment, adding nothing of its
 * own.
 */
using Fendezo.Framework.Core.Application;

namespace Fendezo.Muitine.Customs.Bd.Configure
{
    public class LangelBDKEditor : LangelEditorBase
    {
        public LangelBDKEditor(ApplicationEnvironmentCore environment)
            : base(environment)
        {
        }
    }
}
