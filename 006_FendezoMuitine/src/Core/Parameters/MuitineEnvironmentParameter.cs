using Fendezo.Klevas.Core.Parameters;
using Fendezo.Muitine.Core.Application;

namespace Fendezo.Muitine.Core.Parameters
{
    /// <summary>
    /// A kept setting of a form or a job of the Muitine program (e.g. a list's height), per user in
    /// its group.
    /// </summary>
    public class MuitineEnvironmentParameter<T> : ParameterEngineCore<T>
    {
        public MuitineEnvironmentParameter(MuitineEnvironment environment, string name, T defaultValue, string userCode, string group)
            : base(environment, name, defaultValue, userCode, group)
        {
        }
    }
}
