using System;

namespace Fendezo.Muitine.Core.Application.Updater
{
    /// <summary>
    /// One cached installer.
    /// </summary>
    public class OldVersionsCacheItem
    {
        public string Name { get; set; }

        public Version Version { get; set; }
    }
}
