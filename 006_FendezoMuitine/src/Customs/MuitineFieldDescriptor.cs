/*
 * Static class in the customs namespace that declares no members.
 */
namespace Fendezo.Muitine.Customs
{
    public static class MuitineFieldDescriptor
    {
    }
}
