/*
 * Declares an empty class IELB20LT that has no members and no behaviour.
 */
namespace Fendezo.Muitine.Ncts.IELB20LT
{
    public class IELB20LT
    {
    }
}
