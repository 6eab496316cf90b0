/*
 * Declares LockStatus, an enum with no named values, in the Server namespace.
 */
namespace Fendezo.Muitine.Core.Application.Server
{
    public enum LockStatus
    {
    }
}
