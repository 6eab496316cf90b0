/*
 * Declares VdReceiver, a class with no members.
 */
namespace Fendezo.Muitine.Basic.Classification.HelpasBd
{
    public class VdReceiver
    {
    }
}
