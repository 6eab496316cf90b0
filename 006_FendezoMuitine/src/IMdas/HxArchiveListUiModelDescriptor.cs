/*
 * Provides the shared list screen for Hx archive documents over hxarch1 rows, leaving only the
 * caption and document type to subclasses. The form-getter constructor hands the base an
 * HxArchiveQuery and an exporter factory. When the licence allows export, ribbon setup adds an
 * action that gathers the idhx values of the selected rows, asks for a folder, and passes them
 * with DocumentType to the customs module's communicator task. Reports are limited to templates
 * for hxinfo, hxarch1 and hxarch2, and creating new documents from old ones is refused when the
 * selected rows differ in declaration type.
 */
using System;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.IMdas.Hx;
using Lang = Fendezo.Klevas.Lang;

using Prgs = System.Linq.Enumerable;
using MuitineApplication = Fendezo.Muitine.Core.Application.MuitineApplication;
using UiSystem = Fendezo.Klevas.Core.Application.UiSystem;
using Fendezo.Muitine.Core;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Reports;
using Fendezo.Muitine.Customs;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Emv;
using Fendezo.Muitine.Core.Messages;
using Fendezo.Muitine.Customs.BD;
using System.Data;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using Fendezo.Muitine.IMdas.List;
using Fendezo.Muitine.Core.Print;
using Fendezo.Muitine.Customs.Module;
using System.IO;
using Fendezo.Muitine.Core.Reports.QueryReport;
using Fendezo.Framework.Core.Application;
using Fendezo.Framework.Resources;
using Fendezo.Muitine.Core.Module;

namespace Fendezo.Muitine.IMdas
{
    public abstract class HxArchiveListUiModelDescriptor : ArchiveListUiModelDescriptor<hxarch1>
    {
        public HxArchiveListUiModelDescriptor() : base() { }
        /// <summary>
        /// The exporter is given as a factory, so a fresh HxPPMExporter is built each time the base
        /// invokes it.
        /// </summary>
        public HxArchiveListUiModelDescriptor(Func<MuitineDocumentEditArgs, UiModelForm> formGetter) : base(formGetter, new HxArchiveQuery(), () => new HxPPMExporter()) { }



        /// <summary>
        /// Yields null when no environment is set.
        /// </summary>
        public override ModuleEngine Module => MuitineApplication.Environment?.CustomsModule;        

        public override DocumentPrintArgsBase GetPrintArgs(IEnumerable<string> idList) => HxDocumentPrintArgs.FromList(idList.ToList());

        protected override void InitializeComponent() { }


        protected override void AdditionalRibbonInitialize(ListHeaderUserControl model)
        {
            base.AdditionalRibbonInitialize(model);
            // Only licences that allow export get the separator and the XML button. The reports
            // menu below is set up in every case, receiving a null argument when model is not a
            // QueryListHeaderUserControl.
            if (MuitineApplication.Environment.LicenceManager.IsExportAllowed)
            {
                var xmlSaveButton = model.GetEditButton(
                  BitmapResources.empty, 
                    (sender, e) => RunSaveToXml(),
                    Lang.GetString("IssaugotiPazymetusDokumentusIXmlFaila"),
                    Lang.GetString("IssaugotiPazymetusDokumentusIXmlFaila"),
                    true);

                model.ActionsButton.UiDropDownItems.Add(Factory.UserInterface.Toolbars.RibbonSeparator);
                model.ActionsButton.UiDropDownItems.Add(xmlSaveButton);
            }
            InitializeReportsMenu(model as QueryListHeaderUserControl);
        }

        protected override List<QueryReportEngine> GetReportsList()
        {
            // Each null-conditional step returns null rather than a list when the environment, a
            // MuitineReportSystemManager or its report list is missing. Templates are matched by
            // the full type name of hxinfo, hxarch1 or hxarch2, then sorted by title.
            return (MuitineApplication.Environment?.ReportSystemManager as MuitineReportSystemManager)
                    ?.ReportsList?.Values?.Where(engine => engine.TemplateType.InList(new[] { typeof(global::Fendezo.Muitine.IMdas.Hx.hxinfo).FullName, typeof(global::Fendezo.Muitine.IMdas.Hx.hxarch1).FullName, typeof(global::Fendezo.Muitine.IMdas.Hx.hxarch2).FullName}))
                    ?.OrderBy(item => item.Title)?.ToList();
        }

        private void RunSaveToXml()
        {
            // Saving needs multi-row selection; without it, the button does nothing.
            if (!EnableMultipleRowsSelection) return;
            var rows = GetSelectedRows();
            var ids = rows.Select(item => item["idhx"].ToString());

            // The folder dialog opens at the export subfolder of the user directory; a cancelled
            // or blank choice stops before any task starts.
            var outputFolder = UiSystem.Instance.Factory.UserInterface.FilePickers.ShowFolderNameDialog(Path.Combine(MuitineApplication.Environment.UserDirectory, "export"));
            if (string.IsNullOrWhiteSpace(outputFolder)) return;
            (MuitineApplication.Environment.CustomsModule.Factory as CustomsModuleFactory).RunEmvSystemCommunicatorTask(
                EmvSystemCommunicatorCaller.CUSTOMS,
                TraderApplicationMode.CUSTOMS,
                ids,
                null,
                null,
                outputFolder,
                null,
                true,
                DocumentType);
        }   


        protected override void OnKeyPressed(object sender, EventArgs e)
        {
            base.OnKeyPressed(sender, e);
        }
        protected override void NewByOldCheck(List<object> selectedRowsData)
        {
            base.NewByOldCheck(selectedRowsData);
            // Each row's type, read from column d001 plus the query template prefix, must equal
            // the first row's. For example, types A, A, B throw at the third row, while an empty
            // selection passes.
            string lastFormIc = "";
            foreach (var row in selectedRowsData)
            {
                var currentSelectedDeclType = (row as DataRow)["d001" + QueryEngineCore.QueryTemplateCore.Prefix] as string;


                if (selectedRowsData.FirstOrDefault() == row)
                    lastFormIc = currentSelectedDeclType;

                if (currentSelectedDeclType != lastFormIc)
                    throw new Exception(Lang.GetString("DeklTypesDifferForNewByOld"));
            }
        }
        
    }

}
