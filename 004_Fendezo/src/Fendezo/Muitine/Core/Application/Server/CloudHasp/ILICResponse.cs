/*
 * Reply from the licence service carrying a ticket, a result code and message, the caller's IP
 * addresses, and licence and user data.
 */
using muitine.server.Shared.Services.CloudHasp;
using System.Collections.Generic;

namespace Fendezo.Muitine.Core.Application.Server.CloudHasp
{
    public class ILICResponse
    {
        public string Ticket { get; set; }
        public ServiceResult ResultCode { get; set; }
        public string Message { get; set; }
        public string LocalIP { get; set; }
        public string GlobalIP { get; set; }
        public LicenceData Licence { get; set; }
        public List<ILICUserModel> Users { get; set; }

        /// <summary>
        /// True only for ServiceResult.OK; every other code counts as a failure.
        /// </summary>
        public bool IsSuccess { get { return ResultCode == ServiceResult.OK; } }
    }
}
