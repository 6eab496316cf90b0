/*
 * Hosts an ATR document in a form. It builds the controller and descriptor the base form asks for
 * and forwards the controller's state-change and tab-stop events to the controls dispatcher. After
 * a reload it subscribes these events again on the current controller, refreshes all controls and
 * updates screen elements. Print opens a print dialog for the current document, and Close disposes
 * the data source after the base close.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.ATR.Print;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.ATR
{
  public class AtrDocumentUiModelForm : MuitineDocumentUiModelForm
  {
    public AtrDocumentUiModelForm(AtrPackageManagerUiDispatcherItem dispatcherItem)
    : base(dispatcherItem)
    {
    }

    public override string Title
    {
      get
      {
        return Klevas.Lang.GetString("ATR");
      }
    }

    /// <summary>
    /// Each controller built here has its document-state changes wired to a partial dispatcher
    /// update, Update(false). Its tab-stop refresh requests are passed on with the sender cast to a
    /// document item; that cast yields null for any other sender type.
    /// </summary>
    protected override IUiModelController GetController(Factory factory, MuitineDocumentHead document)
    {
      var controller = new AtrDocumentUiModelController(factory, document);

      controller.DocumentStateChanged +=
              (sender, e) => ControlsDispatcher.Update(false);

      controller.TabStopRefresh +=
          (sender, e) => ControlsDispatcher.UpdateTabStops(sender as Fendezo.Framework.Core.Documents.IDocumentItem, e);

      return controller;
    }

    protected override IUiModelDescriptor GetDescriptor(IUiModelController controller)
    {
      return new AtrDocumentUiModelDescriptor(controller as AtrDocumentUiModelController);
    }

    /// <summary>
    /// The subscriptions repeat those in GetController, but they attach to whatever Controller
    /// holds after the reload.
    /// </summary>
    protected override void AfterReloadControls()
    {
      base.AfterReloadControls();
      var controller = Controller as AtrDocumentUiModelController;

      controller.DocumentStateChanged +=
              (sender, e) => ControlsDispatcher.Update(false);

      controller.TabStopRefresh +=
          (sender, e) => ControlsDispatcher.UpdateTabStops(sender as Fendezo.Framework.Core.Documents.IDocumentItem, e);


      // A full Update(true) runs before UpdateScreenElements, so the company groups refresh after
      // the dispatcher has updated the controls.
      ControlsDispatcher.Update(true);

      controller.UpdateScreenElements();
    }

    public override void Print()
    { 
      // The print form is built inside the dialog callback from the controller's current row. The
      // row must be an AtrDocument, otherwise atr is null.
      UiSystem.ShowDialog(() =>
      {
        var atr = (Controller.OrmDataRow as AtrDocument);
        var printArgs = AtrDocumentPrintArgs.FromAtr(atr);

        // Print arguments derived from the document always have the first-side flag set before the
        // print form is created.
        printArgs.Print1stSide = true;

        var formPrint = new AtrPrintUiModelForm(atr, printArgs);
        formPrint.Initialize(Factory);
        return formPrint.GetControl() as IUiForm;
      });
    }

    public override void Close()
    {
      // The base close runs first and the data source is disposed afterwards. Controller must be
      // an AtrDocumentUiModelController here, or the cast gives null and the call throws.
      base.Close();
      (Controller as AtrDocumentUiModelController).DataSource.Dispose();
    }
  }
}
