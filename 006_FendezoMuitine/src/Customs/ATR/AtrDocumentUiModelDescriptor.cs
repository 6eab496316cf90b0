/*
 * Lays out the ATR form once the base components are initialized. It stacks three part
 * descriptors, each sharing this descriptor's controller, at fixed vertical offsets from the top.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.ATR
{
  public class AtrDocumentUiModelDescriptor : MuitineDocumentUiModelDescriptor<AtrDocumentUiModelController>
  {
    protected override void InitializeComponents()
    {
      base.InitializeComponents();

      Add(new Atr1PartUiModelDecriptor(controller), new System.Drawing.Point(0, 0));
      Add(new Atr2PartUiModelDecriptor(controller), new System.Drawing.Point(0, 393));
      Add(new Atr3PartUiModelDecriptor(controller), new System.Drawing.Point(0, 835));
    }

    public AtrDocumentUiModelDescriptor(AtrDocumentUiModelController controller) : base(controller) { }

    public AtrDocumentUiModelDescriptor() : base() { }
  }
}
