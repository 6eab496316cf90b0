/*
 * Converts licence signature data into a display record and back. GetRecordByLicenceData builds an
 * active record from LicenceSignatureData. FillLicenceSignatureData writes a record's fields, plus
 * an operation mode, into an existing LicenceSignatureData. ProductName and SignatureSymbol are
 * computed from Signature each time they are read.
 */
using System;
using Fendezo.Muitine.Core.Application.Server.CloudHasp;
using muitine.server.Shared.Enums.CloudHasp;

namespace Fendezo.Melreno.Core.Application.Server.CloudHasp
{
    public class SignarureRecord
    {
        #region COLUMNS
        /// <summary>
        /// Gives the enum member's name, so it follows Signature and cannot be set separately.
        /// </summary>
        public string ProductName { get { return Signature.ToString(); } }
        public bool IsActive { get; set; }

        public DateTime ValidUntil { get; set; }
        public int LicencesCount { get; set; }

        public string LicenceInfo { get; set; }
        public Signatures Signature { get; set; }

        public string SignatureSymbol
        {
            get
            {
                // A Signature with no entry in EnumToCharMap yields an empty string instead of
                // throwing.
                if (!SignaturesExtensions.EnumToCharMap.TryGetValue(Signature, out char symbol)) return "";
                return symbol.ToString();
            }
        }
        #endregion
        
        public static SignarureRecord GetRecordByLicenceData(LicenceSignatureData data)
        {
            // IsActive is always true here, whatever the source data holds.
            return new SignarureRecord
            {
                Signature = data.Signature,
                IsActive = true,
                ValidUntil = data.ExpirationDate,
                LicencesCount = data.LicencesCount,
                LicenceInfo = data.LicenceInfo
            };
        }

        public static LicenceSignatureData FillLicenceSignatureData(LicenceSignatureData recordToFill,
            SignarureRecord source, OperationMode mode)
        {
            // A null target returns null. The source must be non-null when the target is not.
            if (recordToFill == null) return null;
            // Changes the passed instance in place and returns it. IsActive is not carried back.
            recordToFill.Mode = mode;
            recordToFill.Signature = source.Signature;
            recordToFill.ExpirationDate = source.ValidUntil;
            recordToFill.LicencesCount = source.LicencesCount;
            recordToFill.LicenceInfo = source.LicenceInfo;
            return recordToFill;
        }
    }
}
