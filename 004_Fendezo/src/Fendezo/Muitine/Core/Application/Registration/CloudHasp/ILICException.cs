/*
 * Carries a ServiceResult code on an exception and builds the message from that code's title. The
 * caller's text is kept only for TicketExpired.
 */
using System;
using Fendezo.Melreno.Core.Application.Registration.CloudHasp;
using Fendezo.Muitine.Core.Application.Server.CloudHasp;

namespace Fendezo.Muitine.Core.Application.Registration.CloudHasp
{
    public class ILICException : Exception
    {
        /// <summary>
        /// Leaves Result at the enum's default value, because no code is supplied.
        /// </summary>
        public ILICException() { }

        public ILICException(ServiceResult result, string message)
            : base(GetMessage(result, message))
        {
            Result = result;
        }

        public ILICException(ServiceResult result, string message, Exception innerException)
            : base(GetMessage(result, message), innerException) 
        {
            Result = result;
        }

        private static string GetMessage(ServiceResult result, string message)
        {
            // For TicketExpired with message "x" this yields "x " followed by the title; for any
            // other code the message argument is dropped and only the title remains.
            return $"{(result == ServiceResult.TicketExpired ? message + " " : "")}{result.ToTitle()}";
        }

        public ServiceResult Result { get; }

        /// <summary>
        /// A MustClose code yields the ILICMustCloseException type, so callers can catch that case
        /// apart from other codes.
        /// </summary>
        internal static ILICException FromMuitineServerValidationError(MuitineServerValidationError badRequestResult)
        {
            var message = badRequestResult.GetMessage();
            return badRequestResult.ILicResultCode == ServiceResult.MustClose
                ? new ILICMustCloseException(badRequestResult.ILicResultCode, message)
                : new ILICException(badRequestResult.ILicResultCode, message);
        }
    }
}
