/*
 * Declares Operation, an enum with no named values, in the CloudHasp namespace.
 */
namespace muitine.server.Shared.Enums.CloudHasp
{
    public enum Operation
    {
    }
}
