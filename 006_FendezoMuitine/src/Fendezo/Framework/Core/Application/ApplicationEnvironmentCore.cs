using System;
using System.ComponentModel;
using System.IO;
using System.Globalization;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Klevas.Core.Query;

namespace Fendezo.Framework.Core.Application
{
    /// <summary>
    /// The running program's environment: its folders, its connection data and its database.
    /// A program derives its own environment from this one.
    /// </summary>
    public abstract class ApplicationEnvironmentCore
    {
        protected ApplicationEnvironmentCore()
        {
            Application = new ApplicationCore(this);
        }

        /// <summary>
        /// The most database connections one environment keeps open at a time.
        /// </summary>
        public static int DefaultMaxConnections { get; set; } = 100;

        public bool IsTestMode { get; set; }

        public KlevasApplicationMode ApplicationMode { get; private set; }

        /// <summary>
        /// The installation folder.
        /// </summary>
        public string HomeDirectory { get; private set; }

        /// <summary>
        /// The folder the program was started for (its working folder).
        /// </summary>
        public string UserDirectory { get; private set; }

        public string WorkDirectory => UserDirectory;

        public string ConfigDirectory => Path.Combine(HomeDirectory, "cfg");

        public Factory Factory { get; private set; }

        public ConnectionData ConnectionData { get; protected set; }

        public DatabaseCore Database { get; private set; }

        public bool IsConnected { get; private set; }

        public bool MustCloseMdiChildOnEscape { get; set; } = true;

        public string UserName => ConnectionData?.ApplicationUser;

        public ApplicationCore Application { get; private set; }

        public ConnectionParameters ConnectionParameters { get; } = new ConnectionParameters();

        public DataChangeRegistrator DataChangeRegistrator { get; } = new DataChangeRegistrator();

        public TaskManager TaskManager { get; } = new TaskManager();

        public QueryManagerCore QueryManager => QueryManagerCore.InstanceCore;

        /// <summary>
        /// The program's report system; a program sets it when it starts.
        /// </summary>
        public object ReportSystemManager { get; set; }

        public void RegisterDataChange(Type type, object identity)
        {
            DataChangeRegistrator.Register(new DataChangeEventArgs(type, identity));
        }

        public void RegisterDataChange(DataChangeEventArgs args)
        {
            DataChangeRegistrator.Register(args);
        }

        /// <summary>
        /// A parameter kept for the application user (userCode; empty means the connected user)
        /// under the group and name.
        /// </summary>
        public ParameterEngineCore<T> GetUserParameter<T>(ApplicationEnvironmentCore environment, string name, T defaultValue, string userCode, string group)
        {
            return new ParameterEngineCore<T>(environment ?? this, name, defaultValue, userCode, group);
        }

        /// <summary>
        /// A parameter of this environment kept for the application user.
        /// </summary>
        public ParameterEngineCore<T> GetUserParameter<T>(string name, T defaultValue, string userCode, string group)
        {
            return GetUserParameter(this, name, defaultValue, userCode, group);
        }

        /// <summary>
        /// Sets the folders and the connection data. Nothing is opened yet.
        /// </summary>
        public virtual void Initialize(ConnectionData connectionData, KlevasApplicationMode mode, string homeDirectory, string userDirectory, Factory factory)
        {
            ApplicationMode = mode;
            HomeDirectory = homeDirectory;
            UserDirectory = userDirectory;
            Factory = factory;
            if (connectionData != null) ConnectionData = connectionData;
            FendezoApplication.EnvironmentCore = this;
        }

        /// <summary>
        /// Checks the licence. A program's environment raises its licence, version and first-run
        /// requests here; false stops the start.
        /// </summary>
        public abstract bool CheckLicence();

        /// <summary>
        /// Asks the program for the user's connection data (login). Setting Cancel stops the start.
        /// </summary>
        protected abstract void OnUserConnectionRequest(CancelEventArgs args);

        /// <summary>
        /// The start of an interactive program: the licence check, then the user's connection data,
        /// then the connection. False when either request was cancelled.
        /// </summary>
        public bool ConnectApplication()
        {
            return CheckLicence() && ConnectUser();
        }

        /// <summary>
        /// The login part of ConnectApplication: the user's connection data, then the connection.
        /// </summary>
        public bool ConnectUser()
        {
            var args = new CancelEventArgs();
            OnUserConnectionRequest(args);
            if (args.Cancel) return false;

            Connect();
            return IsConnected;
        }

        /// <summary>
        /// Connects as the given application user.
        /// </summary>
        public bool Connect(DatabaseConnectionType connectionType, string user, string password, string language)
        {
            ConnectionData.ApplicationUser = user;
            ConnectionData.ApplicationPassword = password;
            if (!String.IsNullOrEmpty(language)) ConnectionParameters.Language = language;

            Connect();
            return IsConnected;
        }

        /// <summary>
        /// Opens the database of the connection data, checks the application user and lets the
        /// program load what it needs (OnConnected).
        /// </summary>
        public void Connect()
        {
            if (IsConnected) Disconnect();
            if (!String.IsNullOrEmpty(ConnectionParameters.Language)) Lang.Culture = CultureInfo.GetCultureInfo(ConnectionParameters.Language);

            var database = CreateDatabase(ConnectionData);
            ValidateConnection(database, ConnectionData);
            Database = database;
            IsConnected = true;
            OnConnected();
        }

        /// <summary>
        /// Throws when the connection data do not open the database or fail the application user
        /// check.
        /// </summary>
        public void ValidateConnection(ConnectionData connectionData)
        {
            ValidateConnection(CreateDatabase(connectionData), connectionData);
        }

        public virtual void Disconnect()
        {
            IsConnected = false;
            Database = null;
        }

        protected virtual DatabaseCore CreateDatabase(ConnectionData connectionData)
        {
            return connectionData.CreateDatabase();
        }

        /// <summary>
        /// Opens a connection once to prove the server answers. A program adds its own user check.
        /// Throws when the data are not valid.
        /// </summary>
        protected virtual void ValidateConnection(DatabaseCore database, ConnectionData connectionData)
        {
            using (database.OpenConnection())
            {
            }
        }

        protected virtual void OnConnected()
        {
        }

        /// <summary>
        /// Creates the folder when it is missing.
        /// </summary>
        public void CheckDirectory(string path)
        {
            if (!String.IsNullOrEmpty(path) && !Directory.Exists(path)) Directory.CreateDirectory(path);
        }
    }
}
