/*
 * Describes a read-only archive list of storage details. Its ribbon adds a Word goods-sheet export
 * and a report dialog, and its link cells open related documents. The Word export reads the
 * selected grid rows and reloads them from the ORM in selection order. It then merges them into a
 * .docx template chosen by the current warehouse's storage procedure, handing the generation step
 * to TemporaryFilesOpener. Link clicks are routed by the column's data source to one of three
 * openers, each of which first resolves a storage id from the column's link field. A filter added
 * after the base filters keeps only rows whose ISCONFIRMEDPRMSH field equals 1.
 */
using System;
using System.Data;
using System.Text;
using System.Linq;
using System.Drawing;
using System.Collections.Generic;
using Fendezo.Framework.Core.Application;
using Fendezo.Framework.Core.Reports;
using Fendezo.Framework.Core.Reports.Office;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Warehouse.Print;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Warehouse;
using Fendezo.Muitine.Warehouse.Lists;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Muitine.Core.Reports;
using Fendezo.Muitine.Core.Reports.QueryReport;
using Fendezo.Klevas.Core.Reports.QueryReport;
using Fendezo.Muitine.Customs;
using Fendezo.Framework.Resources;
using System.IO;

namespace Fendezo.Muitine.Warehouse
{
  public class MsStorageDetailArchiveListUiModelDescriptor : WarehouseBaseArchiveListUiModelDescriptor<StorageDetail>
  {
    /// <summary>
    /// Template base names; GetGoodsSheetTemplateFullPath passes each through Path.ChangeExtension,
    /// so the .docx suffix already present on the last one makes no difference to the resolved
    /// path.
    /// </summary>
    public const string CUSTOMSSTORAGE_GOODSSHEET_FILE = "MS prekių apskaitos lapas";
    public const string TEMPORARYSTORAGE_GOODSSHEET_FILE = "LS sandėlio prekių apskaitos lapas";
    public const string FREECIRCULATIONSTORAGE_GOODSSHEET_FILE = "Laisvai cirkuliuojančių prekių apskaitos lapas.docx";

    public MsStorageDetailArchiveListUiModelDescriptor(Func<MuitineDocumentEditArgs, UiModelForm> formGetter)
      : base(null, new MsStorageDetailQuery())
    {
      // The list only browses and exports: multi-row selection feeds GetSelectedRows, while clone,
      // delete, edit and create are all switched off.
      EnableMultipleRowsSelection = true;
      CanCloneRecord = false;
      CanDeleteRecord = false;
      CanEditRecord = false;
      CanCreateNewRecord = false;
    }

    /// <summary>
    /// Returns true for any row, so every row qualifies whatever its contents.
    /// </summary>
    public override bool MustExecuteDataChangeByRowData(OrmEntityRowCore row)
    {
      return true;
    }

    protected override void AdditionalRibbonInitialize(ListHeaderUserControl model)
    {
      model.ToolbarControls = QueryToolbarControls.MuitineDocumentEdit;

      IUiRibbonButton sheetOfGoodsButton = model.GetEditButton(BitmapResources.Word.ToBitmap(),
                                                               (sender, e) => ShowSheetOfGoodsSums(sender, e),
                                                               Lang.GetString("SheetOfGoodsSums"),
                                                               Lang.GetString("SheetOfGoodsSums"));
      IUiRibbonButton sheetOfGoodsReportButton = model.GetEditButton(BitmapResources.Excel.ToBitmap(),
                                                                     (sender, e) => ShowSheetOfGoodsReport(sender, e),
                                                                     Lang.GetString("PrekiuApyvartosAtaskaita"),
                                                                     Lang.GetString("PrekiuApyvartosAtaskaita"));

      // Inserting at indices 0, 1 and 2 places the Word button, the report button and a separator
      // ahead of whatever the Reports drop-down already holds, in that order.
      model.ReportsButton.UiDropDownItems.Insert(0, sheetOfGoodsButton);
      model.ReportsButton.UiDropDownItems.Insert(1, sheetOfGoodsReportButton);
      model.ReportsButton.UiDropDownItems.Insert(2, Factory.UserInterface.Toolbars.RibbonSeparator);
    }

    /// <summary>
    /// Returns the selected grid rows as StorageDetail entities in the order their identities were
    /// collected. All matching records are fetched with one In query, then each identity is looked
    /// up by comparing Id with its string form. Identities with no matching record are skipped, and
    /// an identity listed twice adds the same entity twice.
    /// </summary>
    private IEnumerable<StorageDetail> GetSelectedRows()
    {
      List<object> identities = GetIdentities(UiGridEditOperationType.Print, GridContents.SelectedRow.Data);

      OrmEntity<StorageDetail> tmp = new OrmEntityRow().GetList<StorageDetail>(MuitineApplication.Environment,
                                                                               new Expression().In("Id", identities));
      OrmEntity<StorageDetail> selected = new OrmEntity<StorageDetail>();

      foreach (var identity in identities)
      {
        StorageDetail item = tmp.FirstOrDefault(detail => detail.Id == identity.ToString());
        if (item != null)
          selected.Add(item);
      }

      return selected;
    }

    /// <summary>
    /// Builds the goods sheet in Word from the selected rows. When no template exists for the
    /// current storage procedure, the method returns with no output and no message. Any exception
    /// thrown inside the block is shown in UiExceptionBox instead of propagating.
    /// </summary>
    private void ShowSheetOfGoodsSums(object sender, EventArgs e)
    {
      try
      {
        string pathToTemplate = GetGoodsSheetTemplateFullPath();

        if (!File.Exists(pathToTemplate))
          return;

        var selected = GetSelectedRows();
        var template = new DataRootReportTemplate(selected);

        // The output name is the template name, then a ten-digit UTC stamp in yyMMddHHmm form,
        // then the template extension, so two runs in the same UTC minute resolve to the same
        // name.
        string tmpFileName = string.Format("{0}{1}{2}", Path.GetFileNameWithoutExtension(pathToTemplate), DateTime.Now.ToUniversalTime().ToString("yyMMddHHmm"),
                                            Path.GetExtension(pathToTemplate));
        // Generation is wrapped in an action handed to the opener together with the same file
        // name, and it writes to that name under TmpFilesPath.
        Action loadAction = () => DocumentGenerator.Generate(template, pathToTemplate, Path.Combine(TemporaryFilesOpener.TmpFilesPath, tmpFileName));
        TemporaryFilesOpener t = new TemporaryFilesOpener(MuitineApplication.Environment,
                                                                       tmpFileName,
                                                                       loadAction);
        t.Run();
      }
      catch (Exception exc)
      {
        UiExceptionBox.Show(exc);
      }
    }

    /// <summary>
    /// Picks the template by the current warehouse's procedure, falling back to CustomsStorage when
    /// the environment, module or warehouse chain yields null. For example, TemporaryStorage
    /// resolves to SystemReportsDirectory/WarehouseStorage/TemporaryStorage/LS sandėlio prekių
    /// apskaitos lapas.docx.
    /// </summary>
    private string GetGoodsSheetTemplateFullPath()
    {
      WarehouseProcedure storageProcedure = MuitineApplication.Environment?.WarehouseModule?.CurrentWarehouse?.StorageProcedure ?? WarehouseProcedure.CustomsStorage;

      // A procedure not covered by the switch keeps the customs file name, but the folder in the
      // path below still uses that procedure's own name.
      string file = CUSTOMSSTORAGE_GOODSSHEET_FILE;
      switch (storageProcedure)
      {
        case WarehouseProcedure.TemporaryStorage:
          file = TEMPORARYSTORAGE_GOODSSHEET_FILE;
          break;
        case WarehouseProcedure.CustomsStorage:
          file = CUSTOMSSTORAGE_GOODSSHEET_FILE;
          break;
        case WarehouseProcedure.FreeCirculation:
          file = FREECIRCULATIONSTORAGE_GOODSSHEET_FILE;
          break;
      }

      var path = Path.Combine(MuitineApplication.Environment.SystemReportsDirectory,
                              "WarehouseStorage",
                              storageProcedure.ToString(),
                              Path.ChangeExtension(file, "docx"));
      return path;
    }

    public override void DefineDefaultFilter(ParametersDictionary queryParameters)
    {
      base.DefineDefaultFilter(queryParameters);

      // Appended after the base filters, so the list shows only rows whose ISCONFIRMEDPRMSH field
      // equals 1.
      FilterExpression expression = new FilterExpression(null,
                                                          QueryEngineCore.Fields["ISCONFIRMEDPRMSH"],
                                                          "=",
                                                          new FilterValue("1")
                                                         );

      QueryEngineCore.DefaultFilters.Add(expression);
    }

    /// <summary>
    /// Loads a stored query report by its fixed identifier from the environment's report manager
    /// and shows its run form as a modal dialog of 500 by 600.
    /// </summary>
    private void ShowSheetOfGoodsReport(object sender, EventArgs e)
    {
      MuitineReportSystemManager reportSystemManager = MuitineApplication.Environment.ReportSystemManager as MuitineReportSystemManager;
      QueryReportEngine q = reportSystemManager.LoadReport("7430a766b4c44b26af6bd813712aaacc");
      QueryReportRunUiModelForm form = new QueryReportRunUiModelForm();
      form.Initialize(UiSystem.Instance.Factory, q);

      IUiForm ui = form.GetControl() as IUiForm;
      ui.UiFormStyle = UiFormStyle.Dialog;
      ui.Size = new Size(500, 600);
      ui.UiShowDialog();
    }

    protected override void EditData(UiGridEditOperationType uiGridEditOperationType, object data, UiGridEditEventArgs e)
    {

    }

    /// <summary>
    /// Routes a link click by the column's data source, and clicks in any other column are ignored.
    /// Every branch resolves the id the same way, so only the opener differs.
    /// </summary>
    protected override void OnLinkClick(UiGridCell cell)
    {
      string storageId = null;

      if (cell.Column.DataSource.Equals("REFERENCEPRMSH"))
      {
        storageId = GetStorageId(cell);
        OpenStorageConsignment(storageId);
      }
      else if (cell.Column.DataSource.Equals("REFERENCEPRRH"))
      {
        storageId = GetStorageId(cell);
        OpenReleaseConsignment(storageId);
      }
      else if (cell.Column.DataSource.Equals("BALANCEAMOUNTPR"))
      {
        storageId = GetStorageId(cell);
        OpenBalanceAmount(storageId);
      }
    }

    /// <summary>
    /// Reads the link field of the clicked column from the row's DataRow. Each step is
    /// null-conditional, so a column that is not a ColumnItem, a field with no link field, or a
    /// value that is not a string yields null. The openers treat that null as nothing to open.
    /// </summary>
    private string GetStorageId(UiGridCell cell)
    {
      TemplateField linkField = (cell.Column as ColumnItem)?.Field?.GetLinkField();
      DataRow row = (cell?.Row as UiGridDataRow)?.Data as DataRow;
      string storageId = linkField?.GetValue(row) as string;
      return storageId;
    }

    /// <summary>
    /// Opens or activates the document with this identity as a PurposeReject document in view mode;
    /// a null or empty id opens nothing.
    /// </summary>
    private void OpenStorageConsignment(string storageId)
    {
      if (!string.IsNullOrEmpty(storageId))
      {
        MuitineDocumentEditArgs args = new MuitineDocumentEditArgs
        {
          DocumentKind = MuitineDocumentType.PurposeReject,
          DocumentLocation = MuitineDocumentLocation.Local,
          Identity = storageId,
          Mode = Klevas.Core.Orm.DocumentEngineMode.ViewMode
        };

        MuitineDocumentCollectionUiModelForm.OpenOrActivate(args);
      }
    }

    /// <summary>
    /// Works like OpenStorageConsignment except that the document kind is PurposeNote.
    /// </summary>
    private void OpenReleaseConsignment(string storageId)
    {
      if (!string.IsNullOrEmpty(storageId))
      {
        MuitineDocumentEditArgs args = new MuitineDocumentEditArgs
        {
          DocumentKind = MuitineDocumentType.PurposeNote,
          DocumentLocation = MuitineDocumentLocation.Local,
          Identity = storageId,
          Mode = Klevas.Core.Orm.DocumentEngineMode.ViewMode
        };

        MuitineDocumentCollectionUiModelForm.OpenOrActivate(args);
      }
    }

    /// <summary>
    /// Loads the MsStorageDetail with this id and hands it to the warehouse module factory's
    /// release-consignment form, along with the selected row's rectangle. If the factory is not a
    /// TraderRegister WarehouseModuleFactory, no form is shown.
    /// </summary>
    private void OpenBalanceAmount(string storageId)
    {
      if (!string.IsNullOrEmpty(storageId))
      {
        MsStorageDetail row = new OrmEntityRow().GetRecord<MsStorageDetail>(FendezoApplication.EnvironmentCore,
                                                new Klevas.Core.Orm.Expression().Eq("Id", storageId));
        var args = new DataSourceEventArgs(row, GridContents.SelectedRowRectangle);

        var factory = MuitineApplication.Environment?.WarehouseModule?.Factory as Fendezo.Muitine.TraderRegister.WarehouseModuleFactory;
        factory?.ShowReleaseConsignmentByStorageDetailIdForm(args);
      }
    }
  }
}
