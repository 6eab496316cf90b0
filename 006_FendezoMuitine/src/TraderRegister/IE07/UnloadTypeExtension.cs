/*
 * Turns an UnloadType into display text by looking up its enum name with Lang.GetString.
 */
using Fendezo.Klevas;

namespace Fendezo.Muitine.TraderRegister.IE07
{
    public static class UnloadTypeExtension
    {
        public static string ToTitle(this UnloadType unloadType)
        {
            return Lang.GetString(unloadType.ToString());
        }
    }
}
