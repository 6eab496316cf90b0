/*
 * Editable user record whose signature list is filtered into two views and combined into flags.
 */
using Fendezo.Muitine.Core.Application.Server.CloudHasp;
using muitine.server.Shared.Enums.CloudHasp;
using System.Collections.Generic;
using System.Linq;

namespace Fendezo.Muitine.Core.Application.Server
{
    public class UserModel
    {
        /// <summary>
        /// New records start with IsNew set to true.
        /// </summary>
        public bool IsNew { get; set; } = true;
        public string Code { get; set; }
        public string Name { get; set; }
        public bool IsAdministrator { get; set; }
        public string Password { get; set; }
        public string ConfirmPassword { get; set; }
        public bool IsPasswordRequired { get; set; }
        public bool IsConnected { get; set; }
        public bool IsClosing { get; set; }
        /// <summary>
        /// True only for a saved user whose code is "00", so a new record with that code does not
        /// count.
        /// </summary>
        public bool IsRootUser => Code == "00" && !IsNew;
        public List<UserSignatureModel> AllowedSignatures { get; set; }
        /// <summary>
        /// Keeps only the MuitineWin and Sandelis entries. A null list gives an empty list rather
        /// than null.
        /// </summary>
        public List<UserSignatureModel> MainAllowedSignatures => AllowedSignatures?.Where(it => it.Signature == Signatures.MuitineWin || it.Signature == Signatures.Sandelis)?.ToList() ?? new List<UserSignatureModel>();

        public bool IsExclusive { get; set; }

        /// <summary>
        /// Combines the signatures of active entries through ListToFlags.
        /// </summary>
        public Signatures GetAllowedSignaturesFlags()
        {
            return (AllowedSignatures?
                .Where(item => item.IsActive)
                .Select(item => item.Signature) ?? new Signatures[1])
                .ListToFlags();
        }
    }
}
