namespace Muitine
{
    using Fendezo.Klevas.Core.Controls;
    using Fendezo.Klevas.Core.Utilities;
    using Fendezo.Muitine.Core.Application;
    using Fendezo.Muitine.Core.View;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// STAThread is required because Windows Forms and the message box need a single-threaded
    /// apartment.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            MainApplicationArguments mainApplicationArguments = new MainApplicationArguments(args);

            // The runner gets the Windows Forms factory, so the application opens with a Windows
            // desktop UI.
            MuitineApplicationRunner applicationRunner = new MuitineApplicationRunner(new WinFormsFactory(),
                                                                                      mainApplicationArguments.HomePath,
                                                                                      mainApplicationArguments.CurrentPath, false);


            applicationRunner.DefaultApplicationUser = mainApplicationArguments.DefaultUser;
            applicationRunner.DefaultApplicationPassword = mainApplicationArguments.DefaultPassword;

            applicationRunner.ApplicationId = mainApplicationArguments.ApplicationId;
            applicationRunner.IgnoreUpdate = mainApplicationArguments.IgnoreUpdate;
            // The checksum argument is handed to SetWithoutPasswordMode and SetAuthorizedTraderMode
            // rather than stored as a property, so it sets the password mode (5CAN) or the
            // authorized-trader mode (5QAN) before Run starts.
            applicationRunner.SetWithoutPasswordMode(mainApplicationArguments.CheckSum);
            applicationRunner.SetAuthorizedTraderMode(mainApplicationArguments.CheckSum);
            applicationRunner.Signature = mainApplicationArguments.Signature;

            applicationRunner.Run();

            // Run returns only once the application has closed, so the close state is read here;
            // an error dialog is shown only when the close was caused by an exception.
            if (applicationRunner.IsClosedWithException)
                MessageBox.Show(Utilities.GetDisplayMessage(applicationRunner.CloseException), "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
