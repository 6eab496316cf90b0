/*
 * Extension methods that link DTAR records to BD customs documents in the UI. The edit methods
 * load a clean copy on a worker thread and show it in a modal form placed by an optional
 * rectangle. They leave the CancelEventArgs cancelled unless the dialog returns something other
 * than cancel. The after-save methods reload data, rerun the dispatcher's preparation and rebuild
 * declarations or BD folders. Then they either flag dispatcher documents for update or reload BD
 * forms. The query methods match declarations to BD documents by equal D07 values.
 */
using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Dtar;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;

namespace Fendezo.Muitine.Dtar
{
    public static class DtarTableUiExtensions
    {


        /// <summary>
        /// Edita DTAR relacionado a um documento BD
        /// </summary>
        /// <param name="bdGood"></param>
        /// <param name="args"></param>
        /// <param name="rectangle"></param>
        /// <returns></returns>
        public static async Task EditDtarDetail(this BDGood bdGood, System.ComponentModel.CancelEventArgs args,
            Rectangle rectangle = default)
        {
            // Cancel is set first, so every early return (no detail, or the dialog is cancelled)
            // leaves the event cancelled; only the end of the method clears it.
            args.Cancel = true;
            var detail = bdGood?.DtarMap?.DtarRecord as DtarDetail;

            if (detail is null)
                return;


            // The dialog edits this separately loaded copy, not the detail object held by the map.
            var editableRow = await Task.Run(() => detail.LoadFromDatabaseClean()) as DtarDetail;

            var result = UiSystem.ShowDialog(() =>
            {
                var form = new DtarDetailEditUiModelForm(rectangle);
                form.Initialize(UiSystem.Instance.Factory, editableRow);
                return form.GetControl() as IUiForm;
            });

            // Any dialog result other than cancel_ counts as acceptance.
            if (result == ((int)AppForms.cancel_))
                return;

            // The map's own detail object is reloaded because the dialog worked on another
            // instance; the map is refreshed afterwards.
            detail.Reload();
            bdGood?.DtarMap?.Update();

            args.Cancel = false;
        }



        /// <summary>
        /// Chamado pelo Manager para atualizar os mapas dtar na BD, conforme o novo arquivo dtar inserido 
        /// </summary>
        /// <param name="source"></param>
        /// <param name="dispacherItem"></param>
        /// <returns></returns>
        public static async Task DtarDetailAfterSave(this DtarDetail source, PackageManagerUiDispacherItem dispacherItem)
        {
            var dtarHead = dispacherItem?.DataSource as DtarHead;
            dtarHead.ReloadReferences();

            await (dispacherItem?.AfterPrepareDataAsync());

            // The saved detail is found by Id among the details of all declarations of the
            // reloaded head.
            var detail = dtarHead?.Declarations?.SelectMany(item => item.Details)?.FirstOrDefault(item => item.Id == source.Id);

            if (detail is not null)
            {
                detail?.BdMap?.Update();

                dispacherItem.UiDispatcher.Documents.ForEach(item => item.SetMustUpdate());
            }

        }


        public static async Task EditDtarHead(this DtarHead dtarHead, System.ComponentModel.CancelEventArgs args,
            Rectangle rectangle = default)
        {
            args.Cancel = true;

            if (dtarHead is null)
                return;

            // Unlike the detail edit, an accepted dialog here does not reload the original head.
            var editableRow = await Task.Run(() => dtarHead.LoadFromDatabaseClean()) as DtarHead;
            var result = UiSystem.ShowDialog(() =>
            {
                var form = new DtarHeadEditUiModelForm(rectangle);
                form.Initialize(UiSystem.Instance.Factory, editableRow);
                return form.GetControl() as IUiForm;
            });

            if (result == ((int)AppForms.cancel_))
                return;

            args.Cancel = false;

        }

        public static async Task DtarHeadAfterSave(this DtarHead dtarHead, PackageManagerUiDispacherItem dispacherItem)
        {

            // Declarations are created first, and the head is reloaded with its references
            // afterwards so that the later steps see them.
            var declarationCreator = new DtarDeclarationCreator(dtarHead, null);
            await declarationCreator.RunAsync();

            dtarHead.Reload();
            dtarHead.ReloadReferences();

            // IsMapInvalid is read before the dispatcher preparation and the BD folder creation
            // run.
            var mustFullUpdate = dtarHead.IsMapInvalid;

            await (dispacherItem?.AfterPrepareDataAsync());


            var creator = new DtarBdDocumentCreator(Muitine.Core.Application.MuitineApplication.Environment, null)
            {
                Source = dtarHead,
                Mode = DtarBdDocumentCreatorMode.CreateBdFolder
            };
           await creator.RunAsync();

            // An invalid map makes every BD document among the dispatcher's data sources reload
            // its form; otherwise documents are only flagged to update.
            if (mustFullUpdate) 
            {
                
                var bdDocuments = dispacherItem.UiDispatcher.GetDataSources().Where(item => item is BDDocument).Cast<BDDocument>();
                
                foreach (var bdDocument in bdDocuments) 
                {
                    await bdDocument.ReloadForm();
                }
            } 
            else 
            {
                dispacherItem.UiDispatcher.Documents.ForEach(item => item.SetMustUpdate());
            }
                  


        }


        /// <summary>
        /// Recupera todos os documentos bds relacionado ao dtar com uma determinada sequencia
        /// </summary>
        /// <param name="dtarHead"></param>
        /// <returns></returns>
        public static async Task<IEnumerable<BDDocument>> GetAttachedBdDocuments(this DtarHead dtarHead, PackageManagerUiDispacherItem dispacherItem)
        {
            // Nothing here waits on real work; awaiting a completed task continues at once.
            await Task.CompletedTask;
            var bdDocuments = (dispacherItem?.UiDispatcher?.GetDataSources()?.Where(item => item is BDDocument)?.Cast<BDDocument>());

            // Each declaration gets the first BD whose header D07 equals its own, and unmatched
            // declarations are dropped. For example, declarations A, B and C with BDs for A and C
            // give two documents. Two declarations with the same D07 yield that BD twice.
            return dtarHead?.Declarations?.Select(item => bdDocuments?.FirstOrDefault(bd => bd.Header.D07.D07.Value == item.D07))?.Where(bd => bd is not null);

        }

        /// <summary>
        /// Verifica se todas as declarações do dtar já têm documento BD criado
        /// </summary>
        /// <param name="dtarHead"></param>
        /// <returns></returns>
        public static async Task<bool> AllBdCreated(this DtarHead dtarHead, PackageManagerUiDispacherItem dispacherItem)
        {

            var bdDocuments = await dtarHead.GetAttachedBdDocuments(dispacherItem);

            // An empty set returns false; this also covers a head with no declarations, where All
            // alone would give true.
            if (bdDocuments.Count() == 0)
                return false;

            // Each declaration must have a BD with the same D07; a null head or null declarations
            // gives false.
            return dtarHead?.Declarations?.All(item => bdDocuments.Any(bd => bd.Header.D07.D07.Value == item.D07)) ?? false;

        }

        public static async Task<bool> AllBdCompleted(this DtarHead dtarHead, PackageManagerUiDispacherItem dispacherItem)
        {

            var bdDocuments = await dtarHead?.GetAttachedBdDocuments(dispacherItem);

            // AllBdCreated recomputes the attached documents on its own rather than reusing
            // bdDocuments.
            if (!(await dtarHead?.AllBdCreated(dispacherItem)))
                return false;

            // Only when every declaration has a BD does each attached BD have to be EMV-completed.
            return bdDocuments?.All(bd => bd.IsEmvCompleted) ?? false;

        }
    }
}
