/*
 * Request body for starting a database task. Mode defaults to FullPrepare and RootPassword
 * defaults to the DefaultRootPassword constant unless the caller sets them.
 */
using Fendezo.Muitine.Server.Core.MySql;
using Newtonsoft.Json;

namespace Fendezo.Muitine.Core.Application.Server
{
    public class DatabaseTaskRequest
    {
        [JsonIgnore]
        public const string DefaultRootPassword = "muitine";

        public string Database { get; set; }

        public EmbeddedServerTask Mode { get; set; } = EmbeddedServerTask.FullPrepare;

        public int Port { get; set; }

        public string RootPassword { get; set; } = DefaultRootPassword;
        public string DumpName { get; set; }
    }
}
