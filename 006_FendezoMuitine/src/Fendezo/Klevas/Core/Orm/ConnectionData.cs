using Fendezo.Klevas.Core.Login;

namespace Fendezo.Klevas.Core.Orm
{
    /// <summary>
    /// How the program reaches its database and which application user signs in.
    /// </summary>
    public abstract class ConnectionData : OrmEntityRowCore
    {
        public DatabaseDriverType ConnectionType { get; set; } = DatabaseDriverType.Mysql;

        public ConnectionValidateMode ValidateMode { get; set; }

        public string ApplicationUser { get; set; } = "";

        public string ApplicationPassword { get; set; } = "";

        /// <summary>
        /// The user offered by the login form next time.
        /// </summary>
        public string SavedUser { get; set; } = "";

        /// <summary>
        /// Set by SetAutoPassword: the user signs in without typing a password (a user the
        /// program chose itself, e.g. from logonpar.ini or a preset connection).
        /// </summary>
        public bool IsAutoPassword { get; set; }

        public string Language { get; set; } = "";

        public abstract string ConnectionString { get; }

        public void SetAutoPassword()
        {
            ApplicationPassword = "";
            IsAutoPassword = true;
        }

        /// <summary>
        /// The database these settings lead to.
        /// </summary>
        public abstract DatabaseCore CreateDatabase();

        /// <summary>
        /// Accepting connection data (the login form) checks them instead of writing a row: the
        /// environment opens the database and checks the application user as its ValidateMode
        /// asks; without an environment the server connection alone is tried. Throws when they
        /// do not connect.
        /// </summary>
        public override void Save(bool fromCache)
        {
            var environment = EnvironmentCore ?? FendezoApplication.EnvironmentCore;
            if (environment != null)
                environment.ValidateConnection(this);
            else
                TestConnection();
        }

        public override void UpdateDatabase()
        {
        }

        /// <summary>
        /// Opens a connection with these settings once; throws when the server refuses it.
        /// </summary>
        public void TestConnection()
        {
            using (var connection = CreateDatabase().OpenConnection())
            {
            }
        }
    }
}
