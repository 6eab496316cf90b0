using Fendezo.Muitine.Core.Application.Server.CloudHasp;
using System.Threading.Tasks;

namespace muitine.server.Shared.Services.CloudHasp
{
    /// <summary>
    /// Cloud licence (ILIC, "CloudHasp") checks and activation.
    /// </summary>
    public interface IILICService
    {
        Task<ILICResponse> Check(ILICRequest request);

        Task<ILICResponse> Activate(ILICRequest request);
    }
}
