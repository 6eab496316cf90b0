namespace System.IO
{
    public static class IOExtension
    {
        /// <summary>
        /// Deletes the file when it is there.
        /// </summary>
        public static void DeleteFile(this string fileName)
        {
            if (File.Exists(fileName)) File.Delete(fileName);
        }

        /// <summary>
        /// Creates the folder (and the folders above it) when it is missing.
        /// </summary>
        public static void EnsureDirectory(string path)
        {
            if (!Directory.Exists(path)) Directory.CreateDirectory(path);
        }

        /// <summary>
        /// A new unique file name (no folder) with the extension.
        /// </summary>
        public static string GetTemporaryFileName(string extension)
        {
            return Guid.NewGuid().ToString("N") + "." + extension;
        }
    }
}
