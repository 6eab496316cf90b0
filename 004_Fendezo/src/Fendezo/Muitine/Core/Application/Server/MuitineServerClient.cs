/*
 * Client for the server's api/muitinelan endpoints, built on the HttpClient held by
 * FendezoClientBase. The constructor creates sub-clients that hold this instance, so all of them
 * share its current connection and Authorization header. Login and LoginWithTicket store the
 * AuthenticateResponse in Current and add a Bearer header from its token. Ticket, User, SessionId
 * and IsConnected are all read from Current. ClearCurrent swaps in a fresh HttpClient with the
 * same base address and drops Current, and setting BaseAddress runs it first. ServerInfo and
 * UpdatesInfo are cached here and announced through events.
 */
using Fendezo.Muitine.Core.Application.Server.CloudHasp;
using Fendezo.Muitine.Core.Application.Server.Core.Services;
using Fendezo.Muitine.Core.Messages;
using muitine.server.Shared.Services;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace Fendezo.Muitine.Core.Application.Server
{
    public class MuitineServerClient : FendezoClientBase, IAuthenticationService
    {
        /// <summary>
        /// Optional; when present, UpdateClient resolves the replacement HttpClient from it.
        /// </summary>
        private readonly IServiceProvider serviceProvider;
        /// <summary>
        /// Login sets this to false and LoginWithTicket sets it to true. When it is true, Logout
        /// skips the server logout call.
        /// </summary>
        private bool isLoggedWithTicket;

        /// <summary>
        /// Returns whatever instance is current. UpdateClient replaces that instance, so a caller
        /// holding an older reference keeps the old connection.
        /// </summary>
        public HttpClient Client => client;

        public UsersServiceClient Users { get; private set; }

        public BackupsServiceClient Backups { get; private set; }

        /// <summary>
        /// True only while Current holds a non-blank token.
        /// </summary>
        public bool IsConnected => !string.IsNullOrWhiteSpace(Ticket);

        /// <summary>
        /// Gives 0 when there is no session.
        /// </summary>
        public int SessionId => Current?.Id ?? 0;

        public string Ticket => Current?.Token;

        public string User => Current?.Username;
        public AuthenticateResponse Current { get; private set; }

        public HealthServiceClient Health { get; private set; }

        public IMDASServiceClient IMDAS { get; private set; }

        public IStorageService Storage { get; private set; }

        public Uri BaseAddress
        {
            get => client.BaseAddress;
            // ClearCurrent runs first, so the new address is set on the newly obtained client.
            // Nothing is sent to the server, so the old session is not logged out there.
            set
            {
                ClearCurrent().Wait();
                client.BaseAddress = value;
            }
        }

        public MuitineServerClient(HttpClient client, IServiceProvider serviceProvider = null) : base(client)
        {
            this.serviceProvider = serviceProvider;
            Users = new UsersServiceClient(this);
            Backups = new BackupsServiceClient(this);
            Storage = new StorageServiceClient(this);
            IMDAS = new IMDASServiceClient(this);
            Health = new HealthServiceClient(this);
        }

        public virtual async Task Login(string user, string password, bool forceLogin = false)
        {
            var request = new AuthenticateRequest
            {
                Username = user,
                Password = password,
                IsExclusive = IsExclusiveConnection,
                ForceLogin = forceLogin
            };

            var result = await this.ExecutePost<AuthenticateRequest, AuthenticateResponse>("api/muitinelan/authenticate", request);
            this.isLoggedWithTicket = false;

            // Current must be set before the header line, because Ticket is read from it.
            Current = result;
            // A null response leaves MustActivate false.
            MustActivate = result?.MustActivate ?? false;
            client.DefaultRequestHeaders.Add("Authorization", "Bearer " + Ticket);
        }

        /// <summary>
        /// Replaces Current and ServerInfo without a server call, and it leaves the Authorization
        /// header as it was.
        /// </summary>
        public void UpdateAuthentificationInfo(AuthenticateResponse authenticateResponse, MuitineServerDatabaseInfo serverInfo)
        {
            Current = authenticateResponse;
            ServerInfo = serverInfo;
        }

        /// <summary>
        /// Exchanges an existing ticket for session data with a GET. Unlike Login, it does not
        /// update MustActivate.
        /// </summary>
        public virtual async Task LoginWithTicket(string ticket)
        {
            var result = await this.ExecuteGet<AuthenticateResponse>("api/muitinelan/authenticateticket?id=" + ticket);
            isLoggedWithTicket = true;

            Current = result;
            client.DefaultRequestHeaders.Add("Authorization", "Bearer " + Ticket);
        }

        /// <summary>
        /// Checks the credentials against the checklogin endpoint and discards the reply, so
        /// Current and the headers stay untouched.
        /// </summary>
        public async Task CheckConnectionValid(string user, string password, bool isILic)
        {
            var request = new AuthenticateRequest
            {
                Username = user,
                Password = password,
                IsILIC = isILic
            };

            await this.ExecutePost<AuthenticateRequest, AuthenticateResponse>("api/muitinelan/checklogin", request);
        }

        public async Task<BackgroundTaskInfo> StartDatabaseTask(DatabaseTaskRequest request)
        {
            return await this.ExecutePost<DatabaseTaskRequest, BackgroundTaskInfo>(
                "api/muitinelan/database/starttask", request);
        }

        public async Task<BackgroundTaskInfo> StartUpdateTask(UpdateTaskRequest request)
        {
            return await this.ExecutePost<UpdateTaskRequest, BackgroundTaskInfo>(
                "api/muitinelan/updates/starttask", request);
        }

        public async Task<BackgroundTaskInfo> GetTaskInfo(int taskId)
        {
            return await this.ExecuteGet<BackgroundTaskInfo>($"api/muitinelan/taskinfo?id={taskId}");
        }

        public async Task<MuitineServerSessionInfo> GetInfo()
        {
            return await this.ExecuteGet<MuitineServerSessionInfo>("api/muitinelan/info");
        }
        /// <summary>
        /// Records the outcome instead of returning it. A null reply becomes ServerError with a
        /// null message.
        /// </summary>
        public async Task Ping()
        {
            var result = await this.ExecuteGet<MuitineServerSessionInfo>("api/muitinelan/ping");
            LastResultCode = result?.ResultCode ?? ServiceResult.ServerError;
            LastMessage = result?.Message;
        }

        public async Task<MuitineServerDatabaseInfo> GetDatabaseInfo()
        {
            return await this.ExecuteGet<MuitineServerDatabaseInfo>("api/muitinelan/database/info");
        }

        public async Task<PingResponse> ILICCheck(LicenceData licenceData)
        {
            return await this.ExecutePost<LicenceData,PingResponse>("api/muitinelan/iliccheck",licenceData);
        }

        public virtual async Task Logout()
        {
            // A session that came from a ticket is only dropped locally.
            if (!isLoggedWithTicket)
            {
                var response = await client.GetAsync("api/muitinelan/logout");
                var responseString = await response.Content.ReadAsStringAsync();

                // CheckBadResponse is given the path, the response and the body text read above.
                if (!response.IsSuccessStatusCode)
                    CheckBadResponse("api/muitinelan/logout", response, responseString);
            }

            await ClearCurrent();
        }

        /// <summary>
        /// Resets to the logged-out state, so IsConnected becomes false and SessionId becomes 0. It
        /// completes synchronously, which lets the BaseAddress setter block on it.
        /// </summary>
        public async Task ClearCurrent()
        {
            UpdateClient();

            // Removing the header from the new client clears any header on an instance the service
            // provider returns.
            client?.DefaultRequestHeaders?.Remove("Authorization");
            Current = default;
            await Task.CompletedTask;
        }

        protected virtual void UpdateClient()
        {
            var baseUri = client?.BaseAddress;

            client = default;
            if (serviceProvider != null)
                client = serviceProvider.GetService(typeof(HttpClient)) as HttpClient;

            if (client == default)
                client = new HttpClient();

            if (client != default)
                client.BaseAddress = baseUri;
        }

        /// <summary>
        /// Sends only the activation code and the IsILIC flag. The reply is discarded, and
        /// MustActivate is left unchanged.
        /// </summary>
        public async Task Activate(bool isCloudHasp, string activationCode)
        {
            await this.ExecutePost<AuthenticateRequest, AuthenticateResponse>("api/muitinelan/activate",
                new AuthenticateRequest {IsILIC = isCloudHasp, ActivationCode = activationCode});
        }

        /// <summary>
        /// Does nothing here; it exists for subclasses to override.
        /// </summary>
        public virtual async Task Initialize()
        {
            await Task.CompletedTask;
        }

        public event Action ServerInfoChanged;
        public event Action UpdatesInfoChanged;

        /// <summary>
        /// Any failure is replaced by an empty info object, whose IsConfigured is false.
        /// ServerInfoChanged fires in both cases.
        /// </summary>
        public async Task UpdateServerInfo()
        {
            try
            {
                ServerInfo = await GetDatabaseInfo();
            }
            catch
            {
                ServerInfo = new MuitineServerDatabaseInfo();
            }
            ServerInfoChanged?.Invoke();
        }

        public async Task<byte[]> DownloadInstall()
        {
            return await DownloadFile("api/muitinelan/updates/downloadinstall");
        }

        public async Task<byte[]> DownloadClassification()
        {
            return await DownloadFile("api/muitinelan/updates/downloadclassification");
        }

        public async Task<byte[]> DownloadDataInfoXml()
        {
            return await DownloadFile("api/muitinelan/updates/clientdatainfo");
        }

        public async Task<byte[]> DownloadUpdateInfoXml()
        {
            return await DownloadFile("api/muitinelan/updates/clientupdateinfo");
        }

        public async Task<byte[]> DownloadFendezoUpdateInfoXml()
        {
            return await DownloadFile("api/muitinelan/updates/avildaupdateinfo");
        }

        /// <summary>
        /// The registration id travels in the Crc field.
        /// </summary>
        public async Task RegisterClient(string applicationId, string registrationId)
        {
            var info = new ApplicationInfo { Id = applicationId, Crc = registrationId };
            await this.ExecutePost<ApplicationInfo,OkPostResult>("api/muitinelan/register", info);
        }

        public async Task<ApplicationInfo> GetApplicationInfo()
        {
            return await this.ExecuteGet<ApplicationInfo>("api/muitinelan/applicationinfo");
        }

        public async Task<EmvSynchronizeInfo> GetEmvSynchronizeInfo()
        {
            return await this.ExecuteGet<EmvSynchronizeInfo>("api/muitinelan/emvsynchronizeinfo");
        }

        /// <summary>
        /// Returns the LockInfo the server sends back, not the one that was posted.
        /// </summary>
        public async Task<LockInfo> Lock(LockInfo lockInfo)
        {
            return await this.ExecutePost<LockInfo, LockInfo>("api/muitinelan/lockdata", lockInfo);
        }

        public async Task<LockInfo> Unlock(LockInfo lockInfo)
        {
            return await this.ExecutePost<LockInfo, LockInfo>("api/muitinelan/unlockdata", lockInfo);
        }

        public virtual async Task<ServerUpdatesInfo> GetServerUpdatesInfo()
        {
            try
            {
                UpdatesInfo = await this.ExecuteGet<ServerUpdatesInfo>("api/muitinelan/updates/info");
            }
            catch (UnauthorizedAccessException)
            {
                // Unauthorized errors propagate, and UpdatesInfoChanged does not fire for them.
                throw;
            }
            catch (Exception error)
            {
                // Any other failure keeps the earlier cached values, or creates defaults on the
                // first call, and marks them with IsError and the message.
                if (UpdatesInfo == null)
                    UpdatesInfo = new ServerUpdatesInfo();

                UpdatesInfo.IsError = true;
                UpdatesInfo.Message = error.Message;
            }
            UpdatesInfoChanged?.Invoke();
            return UpdatesInfo;
        }

        /// <summary>
        /// Stays null until GetServerUpdatesInfo first runs.
        /// </summary>
        public ServerUpdatesInfo UpdatesInfo { get; private set; }
        public bool IsExclusiveConnection { get; set; }
        public bool MustActivate { get; set; }
        public string LastMessage { get; set; }
        public ServiceResult LastResultCode { get; set; }
        /// <summary>
        /// Starts as an empty instance, so ConnectionDescriptor can be read before any server call.
        /// </summary>
        public MuitineServerDatabaseInfo ServerInfo { get; private set; } = new MuitineServerDatabaseInfo();
    }
}
