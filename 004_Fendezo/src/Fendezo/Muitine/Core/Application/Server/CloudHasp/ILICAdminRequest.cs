/*
 * Payload for admin calls to the licence service: a ticket, a mode and optional customer, item,
 * user, filter, licence, parameter and log-file data, of which a call fills only what its mode
 * needs.
 */
using System.Collections.Generic;
using muitine.server.Shared.Services.CloudHasp;

namespace Fendezo.Muitine.Core.Application.Server.CloudHasp
{
    public class ILICAdminRequest
    {
        public string Ticket { get; set; }
        public List<ILICCustomerModel> Customers { get; set; }
        public List<ILICItemModel> Items { get; set; }
        public List<ILICUserModel> Users { get; set; }
        /// <summary>
        /// Chooses whether the lists are read, inserted, updated or deleted.
        /// </summary>
        public AdminRequestMode Mode { get; set; }
        public FilterData Filter { get; set; }
        public LicenceData Licence { get; set; }
        public ILICParameters Parameters { get; set; }
        public List<AzureLogFile> AzureLogFiles { get; set; }
    }
}
