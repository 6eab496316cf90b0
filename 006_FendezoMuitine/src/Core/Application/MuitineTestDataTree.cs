using System.IO;

namespace Fendezo.Muitine.Core.Application
{
    /// <summary>
    /// Folders a test run works in, kept apart from those of the installed program.
    /// </summary>
    public class MuitineTestDataTree
    {
        public MuitineTestDataTree(string homeDirectory, string userDirectory)
        {
            HomeDirectory = homeDirectory;
            UserDirectory = userDirectory;
        }

        public string HomeDirectory { get; }

        public string UserDirectory { get; }

        public string SystemReportsDirectory => Path.Combine(HomeDirectory, "SYSTEM", "reports");

        public string UserReportsDirectory => Path.Combine(UserDirectory, "reports");
    }
}
