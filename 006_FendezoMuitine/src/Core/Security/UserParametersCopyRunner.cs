using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Parameters;

namespace Fendezo.Muitine.Core.Security
{
    /// <summary>
    /// Copies the parameters kept for one user onto another; the other user's values of the same
    /// parameters are replaced, the rest of them stay.
    /// </summary>
    public class UserParametersCopyRunner : SimpleDataTaskRunner
    {
        public UserParametersCopyRunner(ApplicationEnvironmentCore environment, string userFrom, string userTo) : base(environment)
        {
            UserFrom = userFrom;
            UserTo = userTo;
        }

        public string UserFrom { get; private set; }

        public string UserTo { get; private set; }

        public bool IsCompleted { get; set; }

        protected override void RunAction()
        {
            IsCompleted = false;
            if (string.IsNullOrWhiteSpace(UserFrom) || string.IsNullOrWhiteSpace(UserTo) || UserFrom.Trim() == UserTo.Trim())
                return;
            ParametersStorage.CopyUser(Environment, UserFrom.Trim(), UserTo.Trim());
            IsCompleted = true;
        }
    }
}
