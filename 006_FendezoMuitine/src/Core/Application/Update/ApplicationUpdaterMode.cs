namespace Fendezo.Muitine.Core.Application.Update
{
    /// <summary>
    /// What the next run of the application updater does.
    /// </summary>
    public enum ApplicationUpdaterMode
    {
        /// <summary>
        /// Checks the program and classification versions on the update source.
        /// </summary>
        Update,
        /// <summary>
        /// First start after installation: runs the after-update tasks.
        /// </summary>
        FreshInstall,
        /// <summary>
        /// First start of a new program version: runs the after-update tasks.
        /// </summary>
        UpdatesAfterInstall,
        /// <summary>
        /// Downloads the new version and starts its installation.
        /// </summary>
        Installation,
        /// <summary>
        /// Downloads and installs the new classification.
        /// </summary>
        ClassificationUpdate,
        /// <summary>
        /// Reads the version on the update source only.
        /// </summary>
        ReadServerVersion,
        /// <summary>
        /// Installs the newest version from the update source.
        /// </summary>
        NewVersion,
        /// <summary>
        /// Installs an earlier version kept in the versions cache.
        /// </summary>
        OldVersion,
        /// <summary>
        /// Installs the version from the given installer file.
        /// </summary>
        File,
        /// <summary>
        /// Reads the new version and prepares the message that asks the user to install it.
        /// </summary>
        InstallUpdatesServerless,
        /// <summary>
        /// Downloads the new version and starts its installation (from the info line).
        /// </summary>
        InstallUpdates
    }
}
