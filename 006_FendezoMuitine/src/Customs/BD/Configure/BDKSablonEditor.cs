/*
 * Creates a SablonEditorBase bound to the given application environment, adding nothing of its
 * own.
 */
using Fendezo.Framework.Core.Application;

namespace Fendezo.Muitine.Customs.Bd.Configure
{
    public class BDKSablonEditor : SablonEditorBase
    {
        public BDKSablonEditor(ApplicationEnvironmentCore environment)
            : base(environment)
        {
        }
    }
}
