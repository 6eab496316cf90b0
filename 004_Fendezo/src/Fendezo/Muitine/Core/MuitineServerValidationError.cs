/*
 * Turns exceptions or validation results into message arrays keyed by place or error mark, and
 * tells whether the error came from a connected-user or ILIC failure. An exception's type picks
 * its key, an ILICException also supplies its result code, and GetMessage flattens all messages
 * into text.
 */
using Fendezo.Muitine.Core.Application.Registration.CloudHasp;
using Fendezo.Muitine.Core.Application.Server.CloudHasp;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fendezo.Muitine.Core
{
    public class MuitineServerValidationError
    {
        private const string ALREADY_CONNECTED_USER_MARK = "CONNUSR";
        private const string ILIC_ERROR_MARK = "ILIC";

        public MuitineServerValidationError()
        {
        }

        /// <summary>
        /// Copies entries into a dictionary of its own; the message arrays themselves are shared,
        /// not copied.
        /// </summary>
        public MuitineServerValidationError(IDictionary<string, string[]> errors)
        {
            Errors = new Dictionary<string, string[]>();
            foreach (var item in errors)
            {
                Errors.Add(item.Key, item.Value);
            }
        }

        /// <summary>
        /// The exception's type selects the single key and its message the single entry, before the
        /// stack trace is kept.
        /// </summary>
        public MuitineServerValidationError(Exception ex) : this(GetErrorTypeString(ex), ex.Message, ex)
        {
            StackTrace = ex.StackTrace;
        }

        private static string GetErrorTypeString(Exception ex)
        {
            var result = "EXCEPTION";
            // AlreadyConnectedUserException is tested first; any other type gets the generic
            // EXCEPTION key.
            if (ex is AlreadyConnectedUserException)
                result = ALREADY_CONNECTED_USER_MARK;
            else if (ex is ILICException)
                result = ILIC_ERROR_MARK;

            return result;
        }

        public Dictionary<string, string[]> Errors { get; set; }

        public string Detail { get; set; }

        public string StackTrace { get; set; }

        /// <summary>
        /// Stays OK unless an ILICException reaches the place-and-message constructor.
        /// </summary>
        public ServiceResult ILicResultCode { get; set; } = ServiceResult.OK;

        public bool IsAlreadyConnectedUserError => Errors?.Any(item => item.Key == ALREADY_CONNECTED_USER_MARK) == true;

        public bool IsILICError => Errors?.Any(item => item.Key == ILIC_ERROR_MARK) == true;

        public MuitineServerValidationError(string place, string message, Exception ex = null)
        {
            Errors = new Dictionary<string, string[]> { { place, new string[] { message } } };
            SetiLicResultCode(ex);
        }

        private void SetiLicResultCode(Exception ex)
        {
            if (ex is ILICException error)
                ILicResultCode = error.Result;
        }

        public string GetMessage()
        {
            // With no dictionary, as after the parameterless constructor, only Detail is returned.
            if (Errors == null)
                return Detail;

            // Keys are dropped and every message is listed in the dictionary's enumeration order,
            // e.g. {a:[x,y], b:[z]} gives x, y and z on three lines.
            var result = Errors.Select(item => item.Value).SelectMany(item => item);
            return string.Join(Environment.NewLine, result);
        }
    }
}
