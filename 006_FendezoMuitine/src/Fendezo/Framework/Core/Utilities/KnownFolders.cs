using System;

namespace Fendezo.Framework.Core.Utilities
{
    public static class KnownFolders
    {
        /// <summary>
        /// The path of the user's folder of the kind.
        /// </summary>
        public static string GetPath(KnownFolder folder)
        {
            switch (folder)
            {
                case KnownFolder.Documents:
                    return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                default:
                    return null;
            }
        }
    }
}
