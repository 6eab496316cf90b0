/*
 * Declares a static class with no members, so it can never be instantiated.
 */
namespace Fendezo.Muitine.Core
{
    public static class CommonFormCaptions
    {
    }
}
