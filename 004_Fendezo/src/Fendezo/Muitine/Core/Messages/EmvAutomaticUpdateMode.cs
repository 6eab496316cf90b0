/*
 * Declares EmvAutomaticUpdateMode, an enum with no named values, in the Messages namespace.
 */
namespace Fendezo.Muitine.Core.Messages
{
    public enum EmvAutomaticUpdateMode
    {
    }
}
