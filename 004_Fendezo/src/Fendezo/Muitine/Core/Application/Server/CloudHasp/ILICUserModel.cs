/*
 * User of a licence, with a flags value of granted signatures plus connection, ticket and
 * directory data. SignaturesText turns the customer-facing flags into a string of symbols, while
 * SignaturesList exposes every flag without filtering.
 */
using muitine.server.Shared.Enums.CloudHasp;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Fendezo.Muitine.Core.Application.Server.CloudHasp
{
    public class ILICUserModel
    {
        public OperationMode Mode { get; set; }
        public string Identity { get; set; }
        public string ILICId { get; set; }
        public string UserCode { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// A flags value, so one user can hold several signatures at once.
        /// </summary>
        public Signatures Signatures { get; set; }

        public string SignaturesText
        {
            get
            {
                // Keeps only set flags that belong to LicenceSignaturesForCustomers and are not
                // None, maps each to its character from EnumToCharMap and joins them with no
                // separator; a flag missing from the map adds nothing.
                return string.Join("",  Signatures.FlagsToList().Where(sig => SignaturesExtensions.LicenceSignaturesForCustomers.HasFlag(sig) && sig != Signatures.None).Select(it =>
                    SignaturesExtensions.EnumToCharMap.TryGetValue(it, out var value) ? value.ToString() : 
                    ""
                ));
            }
        }

        /// <summary>
        /// Rebuilt as a new list on each read, so changes to the returned list do not change
        /// Signatures.
        /// </summary>
        public IList<Signatures> SignaturesList { get { return Signatures.FlagsToList().ToList(); } }
        public bool IsConnected { get; set; }
        public string Ticket { get; set; }
        public DateTime TicketExpiration { get; set; }
        public bool IsAdministrator { get; set; }
        public DateTime LastConnected { get; set; }
        public DateTime CreationTime { get; set; }
        public string Message { get; set; }
        public string LocalIP { get; set; }
        public string GlobalIP { get; set; }
        public string UserDirectory { get; set; }
    }
}
