/*
 * Adds the Dtar entries to the application's menu and query templates, and runs the arrival
 * registration flow. DefineMenuBars registers a bar under the DtarBar key inside "Programos", and
 * DefineMenuCommands fills that same bar with two archive viewers and a traders list.
 * RegisterArrival wraps a DtarArrivalRegistrator in a data task form and answers its shipment edit
 * requests with a modal dialog shown on the UI thread.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Menu;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Archive;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.Module;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Fendezo.Muitine.Dtar
{
    public class DtarModuleFactory : ModelCommandsFactory
    {
        public DtarModuleFactory(Alranix.Muitine.Core.Application.MuitineModulesController modules) : base(modules) { }

        /// <summary>
        /// Composite key built from the "Programos" group and "Dtar"; both menu methods use it, so
        /// the bar and its commands refer to the same entry.
        /// </summary>
        public static string DtarBar => ModelCommandsFactoryCore.GetFullKey("Programos", "Dtar");

        public override void DefineMenuBars(MenuDescriptorCore menu)
        {
            base.DefineMenuBars(menu);
            menu.AddBar("Programos", DtarBar, Klevas.Lang.GetString("DeklarantoTvarkomiApskaitosRegistrai"));
        }

        public override void DefineMenuCommands(MenuDescriptorCore menu)
        {
            base.DefineMenuCommands(menu);

            // Both archive commands open the same MDI launcher with ArchiveMode.All and the DTAR
            // document type, differing only in head versus detail archive kind.
            menu.AddCommand(DtarBar, "Siuntos", Klevas.Lang.GetString("Siuntos"), () => ArchiveLauncher.ShowMdiForm(ArchiveKind.DtarHead, ArchiveMode.All, MuitineDocumentType.DTAR));
            menu.AddCommand(DtarBar, "Registras", Klevas.Lang.GetString("Registras"), () => ArchiveLauncher.ShowMdiForm(ArchiveKind.DtarDetail, ArchiveMode.All, MuitineDocumentType.DTAR));

            menu.AddSeparator(DtarBar);

            // The list receives a factory lambda, so each edit form gets a new
            // TraderEditUiModelDescriptor built from that form's arguments.
            menu.AddCommand(DtarBar, "Vezejai", Klevas.Lang.GetString("Vezejai"), () => ShowMdiForm(() => new ClassificationListUiModelForm<DtarTraders>(args => new TraderEditUiModelDescriptor(args))));
        }

        private void PrepareArgumentsThenAttach(MuitineDocumentEditArgs new_editArgs)
        {
            // Edit arguments are filled from the active document before attaching, so the attached
            // document starts from those values.
            PrepareEditArgsByActiveDocument(new_editArgs);
            AttachToCurrentPackage(new_editArgs);
        }

        protected override bool CanAttachToCurrentPackage(PackageManagerUiDispatcher dispatcher, MuitineDocumentType documentType)
        {
            // Returns false without a dispatcher or when the package already holds a document of
            // this type, allowing at most one per type; documents whose ManagerItem is null never
            // match.
            return dispatcher != null && !dispatcher.Documents.Any(it => it.ManagerItem?.Type == documentType);
        }

        private void AddCommand(CustomsModuleFactory customsFactory, MenuDescriptorCore menu,
                                string key, string caption, string newBar, System.Action defaultAction, System.Action packagesAction, System.Func<bool> isEnabledGetter = null)
        {
            customsFactory.AddDocumentWithPackagesCommand(menu, newBar, key, caption, () => defaultAction(), () => packagesAction(),
                null, false, isEnabledGetter);
        }

        internal async Task<bool> RegisterArrival(DocumentItem<string> referenceUCR)
        {
            var shipmentData = new DtarArrivalShipmentData();
            shipmentData.ReferenceUCR = (string)referenceUCR;

            var registrator = new DtarArrivalRegistrator(Muitine.Core.Application.MuitineApplication.Environment, shipmentData);

            registrator.ShipmentDataEditRequest += (args) =>
            {
                // The edit request is raised by the registrator, so the dialog is marshalled to
                // the UI context with Send, which runs it synchronously and sets Cancel before the
                // handler returns.
                UiSystem.Context.Send(state =>
                {
                    var editData = args.DataSource as DtarArrivalShipmentData;

                    var dialogResult = UiSystem.ShowDialog(() =>
                    {
                        var frm = new DtarArrivalRegistrationUiModelForm();
                        frm.Initialize(UiSystem.Instance.Factory, editData);
                        return frm.GetControl() as IUiForm;
                    });

                    // Any dialog result other than 1 cancels the edit request.
                    args.Cancel = dialogResult != 1;
                }, null);
            };

            var taskArgs = new DataTaskEventArgs(Klevas.Lang.GetString("AtvykimoRegistravimas"), registrator, true);
            UiSystem.RunDataTaskForm(taskArgs, true);

            await Task.CompletedTask;

            // The outcome is the registrator's IsCompleted, read after the task form call returns;
            // awaiting the completed task adds no wait.
            return registrator.IsCompleted;
        }

        public override List<Klevas.Core.Query.QueryTemplateCore> GetQueryTemplatesList()
        {
            var list = base.GetQueryTemplatesList();
            list.Add(new QueryClassificationTemplate<DtarInfo>());
            list.Add(new QueryClassificationTemplate<DtarHead>());
            return list;
        }
    }
}
