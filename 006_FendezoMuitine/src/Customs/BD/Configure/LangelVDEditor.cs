/*
 * Creates a LangelEditorBase bound to the given application environment, adding nothing of its
 * own.
 */
using Fendezo.Framework.Core.Application;

namespace Fendezo.Muitine.Customs.Bd.Configure
{
    public class LangelVDEditor : LangelEditorBase
    {
        public LangelVDEditor(ApplicationEnvironmentCore environment)
            : base(environment)
        {
        }
    }
}
