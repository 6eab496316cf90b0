/*
 * List-row model for one licence service log entry, with each column marked by ListField and the
 * numeric response code also shown as readable text.
 */
using Fendezo.Muitine.Server.Core.Attributes;
using System;
using Fendezo.Muitine.Core.Application.Server;

namespace Fendezo.Muitine.Core.Application.Server.CloudHasp
{
    public class ILICLogItemModel : ListItemModel
    {
        [ListField]
        public DateTime LogTime { get; set; }
        [ListField]
        public string ILICId { get; set; }
        [ListField]
        public string UserCode { get; set; }
        [ListField]
        public string ApiCall { get; set; }
        /// <summary>
        /// Not a column itself; it is shown through ResponseResult.
        /// </summary>
        public int ResponseCode { get; set; }
        [ListField(CanOrder = false)]
        public string ResponseResult { get => $"{ResponseCode} - {(ServiceResult)ResponseCode }"; }
        [ListField]
        public string Ip { get; set; }
        [ListField(CanOrder = false)]
        public string Version { get; set; }
        [ListField]
        public string Os { get; set; }
        [ListField]
        public string Ticket { get; set; }
        /// <summary>
        /// Logs have no editable fields, so FillFrom leaves the entry unchanged.
        /// </summary>
        public override string Identity { get; set; }

        public override void FillFrom(ListItemModel model)
        {
        }
    }
}
