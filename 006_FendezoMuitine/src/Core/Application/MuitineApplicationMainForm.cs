/*
 * Builds the main MDI form's menu from the environment's modes and sets the form's caption and
 * icon. After the form is shown, it posts at most one status line, picked by priority from a
 * pending new version, the licence expiry stage, an update error or new classifiers. It can also
 * post a separate warning about goods whose storage period has expired. A link on the new-version
 * line starts RunUpdatesInstall, which either opens server administration or runs the updater
 * twice: first serverless, then as a full install. GetLicenceExpirationText supplies the date text
 * for the licence messages, and every method reads the static MuitineApplication.Environment.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Menu;
using Fendezo.Muitine.Core.Application.Update;
using Fendezo.Muitine.Resources;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace Fendezo.Muitine.Core.Application
{
    /// <summary>
    /// Main Muitine MDI form of the application
    /// </summary>
    public class MuitineApplicationMainForm : UiModelMdiForm
    {
        public MuitineApplicationMainForm()
        {
            this.UiFormStyle = UiFormStyle.Normal;
        }

        protected override MenuDescriptorCore GetMenuDescriptor()
        {
            // Integrations are not loaded in authorized trader mode, and references are not loaded
            // in test mode. Both flags go to the menu factory together with Factory.
            bool tryToLoadIntegrations = !MuitineApplication.Environment.IsAuthorizedTraderMode;
            bool loadReferences = !MuitineApplication.Environment.IsTestMode;
            return Muitine.Core.Menu.MenuDescriptor.Create(Factory, tryToLoadIntegrations, loadReferences);
        }

        public override void OnFormShown()
        {
            // The base handling runs first, and the info lines are added after it.
            base.OnFormShown();
            ShowInfoLine();
        }

        private void ShowInfoLine()
        {
            IUiMdiForm form = UiForm as IUiMdiForm;

            if (MuitineApplication.Environment.HasFendezoNewVersion &&
                MuitineApplication.Environment.LicenceManager.IsExportAllowed)
            {
                // For administrators, or when automatic update is forbidden, the line is a link
                // that starts the install. Otherwise it is plain information with no action.
                if (MuitineApplication.Environment.LicenceManager.ForbidAutomaticUpdate ||
                    MuitineApplication.Environment.IsAdministrator)
                    form.ShowInfoLine(InfoLineType.Link,
                        $"{Lang.GetString("NaujaVersija")} v{MuitineApplication.Environment.FendezoVersion.ToString(3)}",
                        InfoLineBehaviour.AlwaysShown,
                        () => RunUpdatesInstall());
                else
                    form.ShowInfoLine(InfoLineType.Info,
                        $"{Lang.GetString("NaujaVersija")} v{MuitineApplication.Environment.FendezoVersion.ToString(3)}",
                        InfoLineBehaviour.AlwaysShown, null, null);
            }
            else if (MuitineApplication.Environment.LicenceManager.LicenceCheckResult == Muitine.Core.Application.Registration.LicenceCheckResult.CloseToExp)
                form.ShowInfoLine(InfoLineType.Info, @"\b" + Lang.GetString("LicencijosGaliojimasBaigiasi", GetLicenceExpirationText()),
                    InfoLineBehaviour.CanBeClosed, null, System.Drawing.Color.Black);
            else if (MuitineApplication.Environment.LicenceManager.LicenceCheckResult ==
                     Muitine.Core.Application.Registration.LicenceCheckResult.FinishingExp)
                form.ShowInfoLine(InfoLineType.Info, @"\b" + Lang.GetString("LicencijosGaliojimasBaigesi", GetLicenceExpirationText()),
                    InfoLineBehaviour.CanBeClosed, null, System.Drawing.Color.Black);
            else if (MuitineApplication.Environment.LicenceManager.LicenceCheckResult ==
                     Muitine.Core.Application.Registration.LicenceCheckResult.Expired)
                form.ShowInfoLine(InfoLineType.Warning, Lang.GetString("LicencijosGaliojimasBaigesi", GetLicenceExpirationText()),
                    InfoLineBehaviour.CanBeClosed);
            else if (MuitineApplication.Environment.UpdatesException != null)
                form.ShowInfoLine(InfoLineType.Warning, MuitineApplication.Environment.UpdatesException.Message,
                    InfoLineBehaviour.CanBeClosed,
                    () => UiExceptionBox.Show(MuitineApplication.Environment.UpdatesException));
            else if (MuitineApplication.Environment.NewClassificationVersion != null)
                form.ShowInfoLine(InfoLineType.Info, $"{Lang.GetString("AtnaujintiKlasifikatoriai")} v{MuitineApplication.Environment.NewClassificationVersion.Major}",
                    InfoLineBehaviour.CanBeClosed, null, System.Drawing.Color.Black);

            // This check is outside the chain above, so the storage warning can appear together
            // with one of those lines. An empty string is used if the resource lookup returns
            // null.
            if (Muitine.Warehouse.MsStorageDetail.IsTemporaryStoragePeriodEndedForAtLeastOneGood())
                form.ShowInfoLine(InfoLineType.Warning, Lang.GetString("ThereAreGoodsWithExpiredStoragePeriod") ?? "",
                    InfoLineBehaviour.CanBeClosed, null, System.Drawing.Color.Red);
        }

        private async void RunUpdatesInstall()
        {
            try
            {
                // Server licences are sent to server administration instead of the local updater.
                if (MuitineApplication.Environment.LicenceManager.LicenceType == Muitine.Core.Application.Registration.LicenceTypes.Server)
                {
                    (MuitineApplication.Environment.BasicModule.Factory as Basic.Module.BasicModuleFactory).ServerAdministration();
                }
                else
                {
                    MuitineEnvironment environment = MuitineApplication.Environment;
                    IApplicationUpdater updater = FendezoApplication.Services.GetRequiredService<IApplicationUpdater>();

                    try
                    {
                        // The first pass runs in serverless install mode. Its Message is what the
                        // user is asked about below.
                        updater.Mode = ApplicationUpdaterMode.InstallUpdatesServerless;
                        await updater.RunAsync();
                    }
                    catch (AggregateException ex)
                    {
                        // A network failure wrapped in an AggregateException is shown, and the
                        // flow then continues to the install step. Any other inner exception is
                        // rethrown to the outer catch.
                        if (ex.InnerException is System.Net.WebException)
                            UiSystem.ShowException(ex);
                        else
                            throw;
                    }

                    // Answering No stops the process before the real install. When automatic
                    // update is allowed, no question is asked.
                    if (environment.LicenceManager.ForbidAutomaticUpdate &&
                        UiSystem.ShowWarning(updater.Message,
                            Lang.GetString("TRN_MSGBTN_YESNO"), Lang.GetString("Attention"), UiMessageBoxIcon.Question,
                            false) == YesNoAnswer.No) return;

                    updater.Mode = ApplicationUpdaterMode.InstallUpdates;
                    // The updater runs inside a data task form through its SimpleDataTaskRunner
                    // side.
                    DataTaskEventArgs args = new DataTaskEventArgs(Lang.GetString("VykdomiPakeitimai"), updater as SimpleDataTaskRunner, true);

                    UiSystem.RunDataTaskForm(args);
                    // The close is posted to the UI context, so it runs later on that context
                    // instead of inside this call.
                    if (updater.MustCloseApplication)
                        UiSystem.Context.Post(state => UiSystem.Close(), null);
                }
            }
            catch (Exception ex)
            {
                // Because the method is async void, no caller can catch its failures, so every
                // exception is reported here.
                UiSystem.ShowException(ex);
            }
        }

        /// <summary>
        /// Get MDI form control
        /// </summary>
        /// <returns>Form primitive</returns>
        public override IUiControl GetControl()
        {
            IUiMdiForm form = (IUiMdiForm)base.GetControl();
            form.Text = MuitineApplication.Environment.GetFormCaption();

            if (MuitineApplication.Environment.IsAuthorizedTraderMode)
                form.Icon = BitmapResources.emvartai;
            else
                form.Icon = BitmapResources.muitine;

            // Each call to GetControl subscribes one more handler. The handler captures this form
            // and rebuilds its menu whenever the current warehouse changes.
            MuitineApplication.Environment.WarehouseModule.CurrentWarehouseChanged += (sender, e) =>
            {
                form?.RefreshMenu();
            };

            return form;
        }

        public override void BeforeCloseAction()
        {
            base.BeforeCloseAction();
            // The ribbon and toolbar are hidden only on a hard close, so the form disappears at
            // once.
            if (UiSystem.PerformHardClose)
            {
                //Hides Form immediately
                UiSystem.MainForm.Ribbon.Visible = false;
                UiSystem.MainForm.Toolbar.IsVisible = false;
            }
        }

        internal static string GetLicenceExpirationText()
        {
            // Each null-conditional step falls back to Signatures.None when the environment, the
            // licence manager or the engine is missing.
            var licenceExpSign = MuitineApplication.Environment?.LicenceManager?.LicenceEngine?.ExpiringSignature ?? muitine.server.Shared.Enums.CloudHasp.Signatures.None;
            // With None the prefix is empty, so the result is only the short expiration date. Any
            // other signature is placed into the prefix before the date.
            var licenceName = licenceExpSign == muitine.server.Shared.Enums.CloudHasp.Signatures.None ? "" : $"licencijai {licenceExpSign} ";
            return licenceName + MuitineApplication.Environment.LicenceManager.ExpirationDate.ToShortDateString();
        }
    }
}
