/*
 * Sets up the grid of external order rows: no create, delete or clone, multi-row selection, and
 * three columns, with no filter, header or footer controls. Rows can be edited only in CCaa API
 * mode. Editing an ExternalOrderDocument row writes its XmlData to a temporary XML file and opens
 * it as a customs archive document in MDF mode.
 */
using System;

namespace Fendezo.Muitine.ExternalOrder
{
    public class ExternalOrderUiModelListDescriptor : Fendezo.Klevas.Core.Controls.UiModelListDescriptor<Fendezo.Muitine.Core.Orm.OrmEntityRow>
    {
        public ExternalOrderUiModelListDescriptor(Klevas.Core.Orm.IOrmActionCollection dataSource) : base(dataSource)
        {
            this.EditType = Fendezo.Klevas.Core.Controls.ListEditType.Simple;
            this.CanCreateNewRecord = false;
            this.CanDeleteRecord = false;
            
            // Records can be edited only in CCaa API mode; every other mode turns editing off.
            if (Core.Application.MuitineApplication.Environment.ExternalOrderModule.ApiMode == ExternalOrderApiMode.CCaa) CanEditRecord = true;
            else CanEditRecord = false;

            this.CanCloneRecord = false;
            this.EnableMultipleRowsSelection = true;
            this.HasTemporaryItem = false;
        }

        /// <summary>
        /// The columns bind to the Lrn, Mrn and FileName properties with widths 150, 150 and 260;
        /// the file name column fills any width left over.
        /// </summary>
        protected override void InitializeComponent()
        {
            this.Columns.Add(new Klevas.Core.Controls.UiListColumn(Klevas.Lang.GetString("LRNLabel"), "Lrn", Klevas.Core.Controls.QueryFieldType.String, 150));
            this.Columns.Add(new Klevas.Core.Controls.UiListColumn(Klevas.Lang.GetString("MRN"), "Mrn", Klevas.Core.Controls.QueryFieldType.String, 150));
            this.Columns.Add(new Klevas.Core.Controls.UiListColumn(Klevas.Lang.GetString("FailoVardas"), "FileName", Klevas.Core.Controls.QueryFieldType.String, 260) { IsFullWidthColumn = true });
        }

        protected override Klevas.Core.Controls.IUiGridHeaderControl GetGridFilterControl() => null;
        protected override Klevas.Core.Controls.IUiGridHeaderControl GetGridFooterControl() => null;

        protected override void EditData(Klevas.Core.Controls.Grid.UiGridEditOperationType uiGridEditOperationType, object data, Klevas.Core.Controls.Grid.UiGridEditEventArgs e)
        {
            // Rows that are not ExternalOrderDocument are ignored.
            var d = data as ExternalOrderDocument;
            if (d == null) return;
            EditCurrentDocument(d);
        }

        /// <summary>
        /// Returns at once when XmlData is null. Otherwise it serializes the XML to a new temporary
        /// .xml file under WorkDirectory, making sure the directory exists first, and opens that
        /// file with the XmlData identity, or switches to it if it is already open.
        /// </summary>
        internal void EditCurrentDocument(ExternalOrderDocument externalOrderDocument)
        {
            if (externalOrderDocument.XmlData == null) return;
            var fileName = System.IO.Path.Combine(Core.Application.MuitineApplication.Environment.WorkDirectory, System.IO.IOExtension.GetTemporaryFileName("xml"));

            Core.Application.MuitineApplication.Environment.CheckDirectory(System.IO.Path.GetDirectoryName(fileName));

            // The using block disposes the writer, so the file is complete and closed before its
            // path is handed to the document editor.
            using (var pmfFile = System.Xml.XmlWriter.Create(fileName))
            {
                externalOrderDocument.XmlData.Serialize(pmfFile);
            }

            var args = new Core.Document.MuitineDocumentEditArgs
            {
                DocumentLocation = Core.Document.MuitineDocumentLocation.CustomsDocumentArchive,
                Identity = externalOrderDocument.XmlData.Identity,
                PmfFile = fileName,
                Mode = Klevas.Core.Orm.DocumentEngineMode.MDF
            };

            Core.Document.MuitineDocumentCollectionUiModelForm.OpenOrActivate(args);
        }

        protected override Klevas.Core.Controls.IUiGridHeaderControl GetGridHeaderControl() => null;
    }
}
