/*
 * Holds one signature's terms within a licence: its expiry date, licence count, licences used and
 * free-form info, with an operation mode for edits.
 */
using System;
using muitine.server.Shared.Enums;
using muitine.server.Shared.Enums.CloudHasp;

namespace Fendezo.Muitine.Core.Application.Server.CloudHasp
{
    public class LicenceSignatureData
    {
        public OperationMode Mode { get; set; }
        public string Identity { get; set; }
        public string ILICId { get; set; }
        public Signatures Signature { get; set; }
        public DateTime ExpirationDate { get; set; }
        public int LicencesCount { get; set; }
        public int LicencesUsed { get; set; }
        public string LicenceInfo { get; set; }
    }
}
