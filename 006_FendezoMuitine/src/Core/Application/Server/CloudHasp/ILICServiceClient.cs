/*
 * Implements the licence service over the server client. Each call first points the client at the
 * address from settings, then forwards the request and wraps the outcome, with the client's
 * current ticket, in a response. The request's Licence is echoed back unchanged in every response.
 */
using muitine.server.Shared.Services.CloudHasp;
using System;
using System.Threading.Tasks;

namespace Fendezo.Muitine.Core.Application.Server.CloudHasp
{
    /// <summary>
    /// ILIC client over the Muitine server's licence endpoints (iliccheck, activate).
    /// </summary>
    public class ILICServiceClient : IILICService
    {
        private readonly MuitineServerClient server;
        private readonly ILICAppSettings settings;

        public ILICServiceClient(IAuthenticationService server, ILICAppSettings settings)
        {
            // Only a MuitineServerClient instance is usable here; any other authentication service
            // becomes null and makes every call throw in PrepareAddress.
            this.server = server as MuitineServerClient;
            this.settings = settings;
        }

        public async Task<ILICResponse> Check(ILICRequest request)
        {
            PrepareAddress();
            var result = await server.ILICCheck(request.Licence);
            // A null result from the server becomes ServerError with no message.
            return new ILICResponse
            {
                ResultCode = result?.ResultCode ?? ServiceResult.ServerError,
                Message = result?.Message,
                Licence = request.Licence,
                Ticket = server.Ticket
            };
        }

        public async Task<ILICResponse> Activate(ILICRequest request)
        {
            PrepareAddress();
            await server.Activate(true, request.Pin);
            return new ILICResponse { ResultCode = ServiceResult.OK, Licence = request.Licence, Ticket = server.Ticket };
        }

        private void PrepareAddress()
        {
            if (server == null) throw new InvalidOperationException("NenurodytasMuitinesServerioAdresas");

            var address = settings?.ServerAddress;
            if (string.IsNullOrWhiteSpace(address) || !Uri.TryCreate(address, UriKind.Absolute, out Uri uri))
                throw new InvalidOperationException("NenurodytasMuitinesServerioAdresas " + address);

            // The address is reassigned only when it differs, so repeated calls leave an unchanged
            // client alone.
            if (server.BaseAddress != uri) server.BaseAddress = uri;
        }
    }
}
