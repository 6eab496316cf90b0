using Fendezo.Klevas.Core.Parameters;
using Fendezo.Muitine.Core.Application;

namespace Fendezo.Muitine.Core.Parameters
{
    /// <summary>
    /// The root of the parameters window's tree: the user's parameters, and for an administrator
    /// the program's (supervisor) and the server's.
    /// </summary>
    public class ParametersFormTree : ParametersModuleTree
    {
        private ParametersFormTree(ParametersFormTreeCollectionMode mode) : base(null, "PARAMETERS", "Parameters")
        {
            Mode = mode;
        }

        public ParametersFormTreeCollectionMode Mode { get; private set; }

        public static ParametersFormTree Create(ParametersFormTreeCollectionMode mode)
        {
            return new ParametersFormTree(mode);
        }

        protected override void Populate()
        {
            Add(new UserParametersTree(this));
            if (MuitineApplication.Environment.UserManager?.IsAdministrator == true)
            {
                Add(new SystemParametersTree(this));
                Add(new ServerParametersTree(this));
            }
        }
    }
}
