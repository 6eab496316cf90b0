using System;
using System.IO;
using Fendezo.Klevas.Core.Application;

namespace Fendezo.Framework.Core.Application
{
    /// <summary>
    /// Runs the action that writes a file into the temporary files folder, then opens the file
    /// with the program the system has for it.
    /// </summary>
    public class TemporaryFilesOpener : SimpleDataTaskRunner
    {
        private readonly string fileName;
        private readonly Action createAction;

        public TemporaryFilesOpener(ApplicationEnvironmentCore environment, string fileName, Action createAction)
            : base(environment)
        {
            this.fileName = fileName;
            this.createAction = createAction;
        }

        public static string TmpFilesPath
        {
            get
            {
                string path = Path.Combine(Path.GetTempPath(), "FendezoTmpFiles");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public string FilePath => Path.Combine(TmpFilesPath, fileName);

        protected override void RunAction()
        {
            createAction?.Invoke();
            UiSystem.OpenAddress(FilePath);
        }

        /// <summary>
        /// Deletes the files left in the temporary files folder; a file still open elsewhere stays.
        /// </summary>
        public static void ClearTemporaryDocumentsDirectory()
        {
            foreach (string file in Directory.GetFiles(TmpFilesPath))
            {
                try
                {
                    File.Delete(file);
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }
    }
}
