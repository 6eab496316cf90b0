/*
 * Sets up the archive list for BDD customs documents: the constructor hands the base descriptor a
 * form factory, a BdkArchiveQuery and a factory for BdPPMExporter, and this class adds print
 * arguments, a second create-menu entry and an extra check before creating a new document from
 * selected rows.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Archive;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Fendezo.Muitine.Customs.Bdk.Archive
{
  public class BdkArchiveListUiModelDescriptor : ArchiveListUiModelDescriptor<arch_01>
  {
    public BdkArchiveListUiModelDescriptor() { }

    /// <summary>
    /// Yields null when no application environment is set.
    /// </summary>
    public override ModuleEngine Module =>
        MuitineApplication.Environment?.CustomsModule;

    
    public override Core.Print.DocumentPrintArgsBase GetPrintArgs(IEnumerable<string> idList) =>
      BdDocumentPrintArgs.FromList(idList.ToList());

    protected override MuitineDocumentType DocumentType => MuitineDocumentType.BDD;

    public BdkArchiveListUiModelDescriptor(Func<MuitineDocumentEditArgs, UiModelForm> formGetter)
      : base(formGetter, 
        new BdkArchiveQuery(), 
        () => new BdPPMExporter())
    {
    }

    protected override void InitializeComponent()
    {
    }

    protected override void AddCreateItems(QueryListHeaderUserControl headerModel)
    {
      // The existing empty-create button gets the import-document label, while the added drop-down
      // entry creates the same document type with the "EK" argument.
      EmptyCreateButton.Text = $"{Lang.GetString("Tuscias")} {Lang.GetString("IvezimoDokumentas").ToLower()}";
      headerModel.CreateButton.UiDropDownItems.Add(headerModel
        .GetDropDownItemButton(null,
          _eventHandler: (sender, e) => PerformNew(DocumentType, "EK"),
          text: $"{Lang.GetString("Tuscias")} {Lang.GetString("IsvezimoDokumentas").ToLower()}"));
      base.AddCreateItems(headerModel);
    }

    protected override void NewByOldCheck(List<object> selectedRowsData)
    {
      // The base check runs first; the loop then requires every selected row to share the first
      // row's d001 value.
      base.NewByOldCheck(selectedRowsData);
      string lastD001 = "";
      foreach (var row in selectedRowsData)
      {
        // The column name carries the query template's prefix.
        var d001 = (row as DataRow)["d001" + base.QueryEngineCore.QueryTemplateCore.Prefix] as string;
        if (selectedRowsData.FirstOrDefault() == row)
          lastD001 = d001;
        // For d001 values A, A, B the third row throws; an empty selection passes.
        if (d001 != lastD001)
          throw new Exception(Lang.GetString("DeklTypesDifferForNewByOld"));
      }
    }

  }
}
