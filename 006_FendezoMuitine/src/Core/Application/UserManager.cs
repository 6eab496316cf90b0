using Fendezo.Muitine.Core.Security;
using muitine.server.Shared.Core.Utilities;

namespace Fendezo.Muitine.Core.Application
{
    /// <summary>
    /// The application user a session runs as: the user's row and what it allows.
    /// </summary>
    public class UserManager
    {
        public UserManager(MuitineEnvironment environment, muitvart userRecord)
        {
            Environment = environment;
            UserRecord = userRecord;
        }

        public MuitineEnvironment Environment { get; }

        public muitvart UserRecord { get; }

        public string UserCode => UserRecord?.user_kod?.Trim() ?? "";

        public string UserName => UserRecord?.user_name?.Trim() ?? "";

        /// <summary>
        /// The user's working folder; the program's when the row names none.
        /// </summary>
        public string UserDirectory => string.IsNullOrWhiteSpace(UserRecord?.user_dir) ? Environment.UserDirectory : UserRecord.user_dir.Trim();

        /// <summary>
        /// User "00" is always an administrator; for the others the flag is kept in the user's
        /// password check sums.
        /// </summary>
        public bool IsAdministrator => UserCode == "00" || (UserRecord != null && new MuitinePassword(UserRecord.EncodedPassword).IsAdministrator);

        /// <summary>
        /// The top menu bars the administrator closed to the user; an administrator has none.
        /// </summary>
        public string[] Restrictions => IsAdministrator || UserRecord == null ? new string[0] : UserRecord.GetApribojimai();
    }
}
