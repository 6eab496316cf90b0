/*
 * Licence with its per-signature entries and migration info. It derives the earliest expiry across
 * those entries and merges their signatures into one flags value.
 */
using muitine.server.Shared.Enums.CloudHasp;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fendezo.Muitine.Core.Application.Server.CloudHasp
{
    public class LicenceData
    {
        public string ILICId { get; set; }
        /// <summary>
        /// Starts empty, so a new licence has no expiring signature and an expiration of
        /// DateTime.MinValue.
        /// </summary>
        public List<LicenceSignatureData> Signatures { get; set; } = new List<LicenceSignatureData>();
        public MigrateInfo MigrateInfo { get; set; }

        public DateTime ExpirationDate
        {
            get
            {
                // DateTime.MinValue stands for a licence with no signature entries.
                return ExpiringSignature != null ?
                     ExpiringSignature.ExpirationDate : DateTime.MinValue;
            }
        }

        public LicenceSignatureData ExpiringSignature
        {
            get
            {
                // Picks the entry that expires first, so the licence is treated as expiring when
                // its earliest signature does; the null-conditional returns null if the list is
                // null.
                return Signatures?
                        .OrderBy(item => item.ExpirationDate)?
                        .FirstOrDefault();
            }
        }

        public Signatures AvailableSignatures { get; set; }

        /// <summary>
        /// ORs every entry's signature into one value, e.g. entries A and B give A|B and no entries
        /// give None; the list must not be null, since Select is called on it directly.
        /// </summary>
        public Signatures GetFlatSignatures()
        {
            var flatList = Signatures.Select(item => item.Signature).ToList();
            Signatures resultingSignatures = muitine.server.Shared.Enums.CloudHasp.Signatures.None;
            flatList.ForEach(item => resultingSignatures |= item);
            return resultingSignatures;
        }
    }
}
