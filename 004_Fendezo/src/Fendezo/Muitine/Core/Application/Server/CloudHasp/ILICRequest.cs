/*
 * Client request to the licence service: a ticket or login credentials, a PIN, client IP addresses
 * and agent, plus an admin mode, filter, users and licence data. AdminRequestMode lists the four
 * operations that admin payloads use to choose what is done with their lists.
 */
using muitine.server.Shared.Services.CloudHasp;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Fendezo.Muitine.Core.Application.Server.CloudHasp
{
    public class ILICRequest
    {
        public string Ticket { get; set; }
        public string ILICId { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        public string Pin { get; set; }
        public string LocalIp { get; set; }
        public string GlobalIp { get; set; }
        public string ClientsUserAgent { get; set; }
        public bool ForceLogin { get; set; }
        public AdminRequestMode Mode { get; set; }
        public FilterData Filter { get; set; }
        /// <summary>
        /// Ignored by both XML and JSON serializers, so it is never written into a serialized
        /// request.
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        public ILICUserModel RequestOwner { get; set; }

        /// <summary>
        /// Users and Licence start non-null, so code can add to them without null checks.
        /// </summary>
        public List<ILICUserModel> Users { get; set; } = new List<ILICUserModel>();
        public LicenceData Licence { get; set; } = new LicenceData();
    }

    public enum AdminRequestMode
    {
        Get, Insert, Update, Delete
    }
}
