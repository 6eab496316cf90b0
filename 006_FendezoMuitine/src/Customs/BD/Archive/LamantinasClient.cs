using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Core.Application;
using System;
using System.IO;
using System.Linq;
using System.Net;

namespace Fendezo.Muitine.Customs.BD.Archive
{
    /// <summary>
    /// Sends a declaration to the Lamantinas server (its address is the customs module's
    /// LamantinasAddress parameter).
    /// </summary>
    public class LamantinasClient : SimpleDataTaskRunner
    {
        public LamantinasClient(MuitineEnvironment environment) : base(environment)
        {
        }

        public BDDocument BD { get; set; }

        public bool Send { get; set; }

        /// <summary>
        /// The server's answer to the last sending.
        /// </summary>
        public string Answer { get; private set; }

        /// <summary>
        /// Posts the declaration in its PPM form to the server and logs the server's answer.
        /// </summary>
        protected override void RunAction()
        {
            if (!Send)
                return;
            var address = ((MuitineEnvironment)Environment).CustomsModule.LamantinasAddress.Value;
            BD.PreparePpmFormat();
            BD.PpmFormat.Save(PPMDocumentLocation.Temp, null, false);
            var file = BD.PpmFormat.SavedFiles.Single();
            LogBegin(Path.GetFileName(file), 0);
            using (var client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                Answer = client.UploadString(new Uri(new Uri(address.TrimEnd('/') + "/"), "declarations"), File.ReadAllText(file));
            }
            LogMessage(Answer);
            LogEnd(Path.GetFileName(file));
        }
    }
}
