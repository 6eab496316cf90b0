/*
 * Declares MigrateInfo, a class with no members, in the CloudHasp namespace.
 */
namespace Fendezo.Muitine.Core.Application.Server.CloudHasp
{
    public class MigrateInfo
    {
    }
}
