using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Core.Application;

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

        protected override void RunAction()
        {
        }
    }
}
