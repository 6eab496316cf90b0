/*
 * Declares OperationMode, an enum with no named values, in the CloudHasp namespace.
 */
namespace Fendezo.Muitine.Core.Application.Server.CloudHasp
{
    public enum OperationMode
    {
    }
}
