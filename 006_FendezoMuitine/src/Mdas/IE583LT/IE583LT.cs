/*
 * Declares an empty class IE583LT that has no members and no behaviour.
 */
namespace Fendezo.Muitine.Mdas.IE583LT
{
    public class IE583LT
    {
    }
}
