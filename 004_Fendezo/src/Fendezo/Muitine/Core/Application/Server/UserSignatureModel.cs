/*
 * Pairs one Signatures value with an active flag and expands flag sets into such pairs.
 */
using System.Collections.Generic;
using muitine.server.Shared.Enums.CloudHasp;
using System.Linq;

namespace Fendezo.Muitine.Core.Application.Server
{
    public class UserSignatureModel
    {
        public Signatures Signature { get; set; }
        public bool IsActive { get; set; }

        public UserSignatureModel(Signatures item, bool isActive)
        {
            Signature = item;
            IsActive = isActive;
        }

        /// <summary>
        /// Parameterless constructor that leaves Signature and IsActive at their defaults.
        /// </summary>
        public UserSignatureModel()
        {
        }

        /// <summary>
        /// Makes one entry per value that FlagsToList yields from availableSignatures. Each entry
        /// is marked active when includedSignatures holds that value. If the available values are A
        /// and B and only A is included, the result is A active and B inactive.
        /// </summary>
        public static List<UserSignatureModel> FillFromFlagsList(Signatures includedSignatures,
            Signatures availableSignatures) =>
            availableSignatures
                .FlagsToList()
                .Select(item => new UserSignatureModel(item, includedSignatures.HasFlag(item)))
                .ToList();
    }
}
