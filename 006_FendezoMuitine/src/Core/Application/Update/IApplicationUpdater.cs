using Fendezo.Framework.Core.Application;
using Fendezo.Muitine.Updates;
using System;
using System.Threading.Tasks;

namespace Fendezo.Muitine.Core.Application.Update
{
    /// <summary>
    /// Checks for, downloads and installs program and classification updates.
    /// </summary>
    public interface IApplicationUpdater
    {
        ApplicationUpdaterMode Mode { get; set; }

        ApplicationUpdaterResult Result { get; }

        /// <summary>
        /// True until the after-update tasks have run once on this installation.
        /// </summary>
        bool IsFreshInstall { get; }

        /// <summary>
        /// Set after an installation was handed to the update runner: the program must close.
        /// </summary>
        bool MustCloseApplication { get; }

        bool HasFendezoNewVersion { get; }

        Version FendezoVersion { get; }

        /// <summary>
        /// Installer file for the File and OldVersion modes.
        /// </summary>
        string ClientFileName { get; set; }

        string Message { get; }

        UpdateInfo UpdateInfo { get; }

        UpdateInfo DataInfo { get; }

        IUpdateDownloader UpdateDownloader { get; }

        event EventHandler<ObjectEventArgs> PreviewWhatsNewFormRequest;

        /// <summary>
        /// Asks for the tasks to run after an update; handlers put a List of SimpleDataTaskRunner
        /// into SourceObject.
        /// </summary>
        event EventHandler<ObjectEventArgs> AfterUpdateRunnersRequest;

        /// <summary>
        /// Asks for the user's tasks to run after an update, after AfterUpdateRunnersRequest.
        /// </summary>
        event EventHandler<ObjectEventArgs> AfterUserUpdateRunnersRequest;

        /// <summary>
        /// Reads the "what's new" text: from the update source when fromSource is set, otherwise
        /// the text of the installed version.
        /// </summary>
        Task InitializeWhatsNew(bool fromSource);

        void CallPreviewWhatsNewRequest();

        void Run();

        Task RunAsync();
    }
}
