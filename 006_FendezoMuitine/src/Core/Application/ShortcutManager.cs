/*
 * Creates Windows .lnk shortcuts that start the running executable, using the WSH COM shortcut
 * object. RunAction picks the targets from Mode. Create builds a start-menu folder holding the
 * application shortcut and two shortcuts to files in the system directory, then offers a desktop
 * shortcut. DesktopOnly and TaskbarOnly write one application shortcut to that folder. Any other
 * mode writes user shortcuts to the user's directory and the desktop, and keeps any that already
 * exist. Application shortcuts carry the user's name and code when a user is known, and use the
 * current user's directory as their working directory.
 */
using Fendezo.Framework.Core.Application;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Security;
using IWshRuntimeLibrary;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;

namespace Fendezo.Muitine.Core.Application
{
    public class ShortcutManager : SimpleDataTaskRunner
    {

        /// <summary>
        /// Read only by RunAction, so it must be set before the runner starts; it defaults to the
        /// full Create set.
        /// </summary>
        public ShortcutManagerMode Mode { get; set; } = ShortcutManagerMode.Create;
        public ShortcutManager(ApplicationEnvironmentCore environment) : base(environment, false)
        {

        }
        /// <summary>
        /// The folder properties are virtual, so a subclass can send shortcuts to other folders.
        /// </summary>
        public virtual string StartMenuFolder => System.Environment.GetFolderPath(System.Environment.SpecialFolder.Programs);
        public string StartApplicationFolder => Path.Combine(StartMenuFolder, "Muitinė");
        public virtual string DesktopFolder => System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);
        public virtual string TaskbarFolder => Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "Microsoft\\Internet Explorer\\Quick Launch\\User Pinned\\TaskBar");

        private void CreateShortcut(
            string shortcutName,
            string executablePath,
            string arguments,
            string workingPath)
        {
            // The parent folder is taken before the extension is replaced and is passed to
            // CheckDirectory before the shortcut is saved.
            string directory = Path.GetDirectoryName(shortcutName);
            // Any existing extension is replaced, so "Naujienos" and "Naujienos.lnk" both end up
            // as "Naujienos.lnk".
            shortcutName = Path.ChangeExtension(shortcutName, "lnk");
            environment.CheckDirectory(directory);

            WshShell shell = new WshShell();
            IWshShortcut shortcut = (IWshShortcut)shell.CreateShortcut(shortcutName);


            if (!string.IsNullOrWhiteSpace(arguments))
                shortcut.Arguments = arguments;


            shortcut.TargetPath = executablePath;
            if (!string.IsNullOrWhiteSpace(workingPath))
                shortcut.WorkingDirectory = workingPath;
            else
                shortcut.WorkingDirectory = Path.GetDirectoryName(executablePath);
            shortcut.Save();
        }

        /// <summary>
        /// This is null when Environment is not a MuitineEnvironment.
        /// </summary>
        MuitineEnvironment environment => Environment as MuitineEnvironment;

        public UserManager CurrentUser
        {
            // An explicitly set user wins; otherwise the environment's current UserManager is used
            // on every read.
            get => currentUser ?? environment.UserManager;
            set => currentUser = value;
        }
        UserManager currentUser = null;

        protected override void RunAction()
        {
            if (Mode == ShortcutManagerMode.Create)
            {
                CreateApplicationShortcuts(StartApplicationFolder);
                CreateOtherShortcut(StartApplicationFolder, "Naujienos", Path.Combine(environment.SystemDirectory, "whatsnew.txt"));
                CreateOtherShortcut(StartApplicationFolder, "Tvarkyklės", Path.Combine(Path.Combine(environment.SystemDirectory, "app", "avi_drv.exe")));
                CreateApplicationShortcuts(DesktopFolder, true);
            }
            else if (Mode == ShortcutManagerMode.DesktopOnly)
                CreateApplicationShortcuts(DesktopFolder);
            else if (Mode == ShortcutManagerMode.TaskbarOnly)
                CreateApplicationShortcuts(TaskbarFolder);
            else
            {
                // These modes never replace existing shortcuts, and only UserCreate skips the
                // desktop confirmation prompt.
                CreateApplicationShortcut(CurrentUser.UserDirectory, CurrentUser, overwrite: false, ignoreDesktopShortcutCheck: Mode == ShortcutManagerMode.UserCreate);
                CreateApplicationShortcut(DesktopFolder, CurrentUser, true, overwrite: false, ignoreDesktopShortcutCheck: Mode == ShortcutManagerMode.UserCreate);
            }
        }

        /// <summary>
        /// With a user, the name becomes "Muitinė &lt;UserName&gt; [&lt;UserCode&gt;]" and the
        /// argument becomes "--u=&lt;UserCode&gt;"; without one, it is a plain "Muitinė" shortcut
        /// with no arguments.
        /// </summary>
        private void CreateApplicationShortcut(string folder, UserManager userManager = null, bool isDesktopShortcut = false, bool overwrite = true, bool ignoreDesktopShortcutCheck = false)
        {
            string executablePath = Process.GetCurrentProcess().MainModule.FileName;
            string name = "Muitinė";
            string arguments = null;

            if (userManager != null)
            {
                name = $"{name} {userManager.UserName} [{userManager.UserCode}]";
                arguments = $"--u={userManager.UserCode}";
            }
            name = Path.Combine(folder, name);
            // The same ChangeExtension as in CreateShortcut is used, so this checks exactly the
            // file that would be written.
            if (!overwrite && File.Exists(Path.ChangeExtension(name, "lnk")))
                return;
            if (isDesktopShortcut && !ignoreDesktopShortcutCheck)
            {
                DataSourceEventArgs args = new DataSourceEventArgs(new OrmEntityRowCore(), default(Rectangle))
                {
                    SearchText = Lang.GetString("Taipne")
                };
                // ShowWarning receives args, and its Cancel flag decides whether the desktop
                // shortcut is skipped.
                ShowWarning(Lang.GetString("ArSukurtiNuorodaDarbastalyje"), Lang.GetString("Attention"), UiMessageBoxIcon.Question, args);
                if (args.Cancel)
                    return;
            }
            // The working directory always comes from CurrentUser, even when a different
            // userManager was passed.
            CreateShortcut(name, executablePath, arguments, CurrentUser.UserDirectory);
        }
        private void CreateOtherShortcut(string folder, string shortcutName, string executablePath)
        {
            string shortcut = Path.Combine(folder, Path.ChangeExtension(shortcutName, "lnk"));
            CreateShortcut(shortcut, executablePath, null, null);
        }
        /// <summary>
        /// Always passes CurrentUser and keeps overwrite on, so the Create and single-folder modes
        /// replace existing shortcuts.
        /// </summary>
        private void CreateApplicationShortcuts(string folder, bool isDesktopShortcut = false)
        {
            CreateApplicationShortcut(folder, CurrentUser, isDesktopShortcut);
        }
    }
}
