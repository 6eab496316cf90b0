/*
 * Declares an empty class CC007AType that has no members and no behaviour.
 */
namespace Fendezo.Muitine.Ncts.CC007A
{
    public class CC007AType
    {
    }
}
