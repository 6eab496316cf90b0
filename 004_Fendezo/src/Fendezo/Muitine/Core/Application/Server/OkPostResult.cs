/*
 * Empty type used as the reply for posts whose body is ignored.
 */
namespace Fendezo.Muitine.Core.Application.Server
{
    public class OkPostResult
    {
    }
}
