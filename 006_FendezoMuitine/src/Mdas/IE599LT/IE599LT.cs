/*
 * Declares an empty class IE599LT that has no members and no behaviour.
 */
namespace Fendezo.Muitine.Mdas.IE599LT
{
    public class IE599LT
    {
    }
}
