/*
 * Declares an empty class IESUPALT that has no members and no behaviour.
 */
namespace Fendezo.Muitine.Mdas.IESUPALT
{
    public class IESUPALT
    {
    }
}
