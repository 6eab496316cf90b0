using Fendezo.Framework.Core.Orm.MySql;

namespace Fendezo.Muitine.Core.Orm
{
    /// <summary>
    /// The program's connection: the MySQL settings plus what the login form keeps.
    /// </summary>
    public class MuitineConnectionData : MySqlConnectionData
    {
        public MuitineConnectionData()
        {
        }

        public MuitineConnectionData(string connectionString) : base(connectionString)
        {
        }

        /// <summary>
        /// Accepts made in the login form so far.
        /// </summary>
        public int ConnectionAttempts { get; set; }

        /// <summary>
        /// Keeps the user being signed in as the one the login form offers next time.
        /// </summary>
        public void UpdateSaveData()
        {
            SavedUser = ApplicationUser;
        }
    }
}
