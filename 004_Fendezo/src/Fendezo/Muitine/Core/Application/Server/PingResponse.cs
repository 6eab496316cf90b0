/*
 * Result code and message returned by ILICCheck.
 */
using Fendezo.Muitine.Core.Application.Server.CloudHasp;

namespace Fendezo.Muitine.Core.Application.Server
{
    public class PingResponse
    {
        public ServiceResult ResultCode { get; set; } = ServiceResult.OK;
        public string Message { get; set; } = "";

        /// <summary>
        /// Creates a new instance on each read, so callers can change it without affecting later
        /// reads.
        /// </summary>
        public static PingResponse Ok => new PingResponse { ResultCode = ServiceResult.OK, Message = "" };
    }
}
