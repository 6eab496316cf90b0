/*
 * Creates a ResourceManager that looks up the named resource set in this class's assembly,
 * returning a new instance on each call.
 */
using System.Resources;

namespace Fendezo.Muitine.Resources
{
    public class MuitineResourcesManager
    {
        public static ResourceManager Create()
        {
            return new ResourceManager("Fendezo.Muitine.Resources.muitine.resources", typeof(MuitineResourcesManager).Assembly);
        }
    }
}
