using System;

namespace Fendezo.Muitine.Core.Application.Update
{
    /// <summary>
    /// What an Update run found.
    /// </summary>
    [Flags]
    public enum ApplicationUpdaterResult
    {
        None = 0,
        /// <summary>
        /// The program was updated since the after-update tasks last ran.
        /// </summary>
        MustRunUpdates = 1,
        /// <summary>
        /// The update source has a newer program version.
        /// </summary>
        MustRunInstallation = 2,
        /// <summary>
        /// The update source has a newer classification.
        /// </summary>
        ClassificationUpdated = 4
    }
}
