using Fendezo.Framework.Core.Application;

namespace Fendezo.Muitine.Customs.Bd.Configure
{
    public class SablonEditor : SablonEditorBase
    {
        public SablonEditor(ApplicationEnvironmentCore environment)
            : base(environment)
        {
        }

        /// <summary>
        /// Forgets the entries read before; each editor keeps its own entries, so nothing is cached.
        /// </summary>
        public static void ClearCache()
        {
        }
    }
}
