/*
 * Admin-service reply that mirrors the request's lists and adds log entries, a total record count,
 * a result code with message, and raw log files.
 */
using System.Collections.Generic;
using muitine.server.Shared.Services.CloudHasp;

namespace Fendezo.Muitine.Core.Application.Server.CloudHasp
{
    public class ILICAdminResponse
    {
        public string Ticket { get; set; }
        public List<ILICCustomerModel> Customers { get; set; }
        public List<ILICItemModel> Items { get; set; }
        public List<ILICUserModel> Users { get; set; }
        public List<ILICLogItemModel> Logs { get; set; }
        /// <summary>
        /// Nullable, so a reply can leave the total count unset, unlike a count of zero.
        /// </summary>
        public int? RecordsCount { get; set; }
        public ServiceResult ResultCode { get; set; }
        public string Message { get; set; }
        public LicenceData Licence { get; set; }
        public ILICParameters Parameters { get; set; }
        public List<AzureLogFile> AzureLogFiles { get; set; }
    }

    public class AzureLogFile
    {
        /// <summary>
        /// A name is required at construction; IsDemo defaults to false and LogFile stays null
        /// until the content is assigned.
        /// </summary>
        public AzureLogFile(string name, bool isDemo = false)
        {
            Name = name;
            IsDemo = isDemo;
        }
        public string Name { get; set; }
        public bool IsDemo { get; set; }
        /// <summary>
        /// Raw file bytes, kept separately from the name so a listing can carry names without
        /// content.
        /// </summary>
        public byte[] LogFile { get; set; }
    }
}
