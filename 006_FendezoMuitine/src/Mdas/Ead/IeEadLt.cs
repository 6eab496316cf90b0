/*
 * Declares an empty class IeEadLt that has no members and no behaviour.
 */
namespace Fendezo.Muitine.Mdas.Ead
{
    public class IeEadLt
    {
    }
}
