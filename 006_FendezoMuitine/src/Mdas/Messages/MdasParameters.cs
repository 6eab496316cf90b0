using Fendezo.Muitine.Core.Messages;
using Fendezo.Muitine.Core.Application;

namespace Fendezo.Muitine.Mdas.Messages
{
    /// <summary>
    /// Settings of the MDAS connection.
    /// </summary>
    public class MdasParameters : TraderParameters
    {
        /// <summary>
        /// The contact person MDAS is told of, and the mail server the messages go through.
        /// </summary>
        public string ContactPerson { get; set; }

        public string ContactEmail { get; set; }

        public string ContactPhone { get; set; }

        public string ContactServer { get; set; }

        public string ContactPort { get; set; }

        public override void SaveParameters()
        {
            base.SaveParameters();
            MuitineApplication.Environment.MdasModule?.PAR_WSADDRESS.Load();
        }
    }
}
