/*
 * Session data returned by the info and ping endpoints. Ping copies ResultCode and Message into
 * the client.
 */
using System;
using Fendezo.Muitine.Core.Application.Server.CloudHasp;

namespace Fendezo.Muitine.Core.Application.Server
{
    public class MuitineServerSessionInfo
    {
        public int TokenSesssionId { get; set; }
        public int SessionId { get; set; }
        public string UserName { get; set; }
        public string HomePath { get; set; }
        public DateTime StartTime { get; set; }
        public string Message { get; set; }
        public ServiceResult ResultCode { get; set; }
    }
}
