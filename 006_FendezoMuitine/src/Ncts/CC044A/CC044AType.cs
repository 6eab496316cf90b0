/*
 * Declares an empty class CC044AType that has no members and no behaviour.
 */
namespace Fendezo.Muitine.Ncts.CC044A
{
    public class CC044AType
    {
    }
}
