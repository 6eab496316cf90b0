/*
 * Declares an empty class IESUPLT that has no members and no behaviour.
 */
namespace Fendezo.Muitine.Mdas.IESUPLT
{
    public class IESUPLT
    {
    }
}
