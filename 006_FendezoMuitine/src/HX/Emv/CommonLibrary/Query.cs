/*
 * Declares the static class Query, which has no members.
 */
namespace HX.Emv.CommonLibrary
{
    public static class Query
    {
    }
}
