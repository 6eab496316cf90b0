using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Fendezo.Muitine.Core.Application.Updater
{
    /// <summary>
    /// Installers of the versions installed before, kept so that an earlier version can be
    /// installed again. Each file is named after its version.
    /// </summary>
    public class OldVersionsCache : IEnumerable<OldVersionsCacheItem>
    {
        private const string FilePrefix = "muitine-";
        private const string FileExtension = ".exe";

        private readonly MuitineEnvironment environment;
        private readonly List<OldVersionsCacheItem> items = new List<OldVersionsCacheItem>();

        public OldVersionsCache(MuitineEnvironment environment)
        {
            this.environment = environment;
            CacheDirectory = Path.Combine(environment.DownloadDirectory, "cache");
        }

        /// <summary>
        /// Folder of the cache of the environment made last.
        /// </summary>
        public static string CacheDirectory { get; private set; }

        /// <summary>
        /// Reads the cached installers.
        /// </summary>
        public void Initialize()
        {
            items.Clear();
            if (!Directory.Exists(CacheDirectory)) return;

            foreach (var file in Directory.GetFiles(CacheDirectory, FilePrefix + "*" + FileExtension))
            {
                var name = Path.GetFileName(file);
                var versionText = name.Substring(FilePrefix.Length, name.Length - FilePrefix.Length - FileExtension.Length);
                if (Version.TryParse(versionText, out Version version))
                    items.Add(new OldVersionsCacheItem { Name = name, Version = version });
            }
        }

        /// <summary>
        /// Copies an installer into the cache under its version.
        /// </summary>
        public void Add(string installerFileName, Version version)
        {
            environment.CheckDirectory(CacheDirectory);
            var name = FilePrefix + version + FileExtension;
            File.Copy(installerFileName, Path.Combine(CacheDirectory, name), true);
            items.RemoveAll(item => item.Name == name);
            items.Add(new OldVersionsCacheItem { Name = name, Version = version });
        }

        public IEnumerator<OldVersionsCacheItem> GetEnumerator()
        {
            return items.OrderByDescending(item => item.Version).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
