/*
 * Shows a storage detail as rendered HTML in a dialog positioned just below a screen area supplied
 * by the caller. Initialize must run before the form is built, because SetStyle reads the stored
 * event args and GetControl renders the stored detail.
 */
using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Markup;
using System.Drawing;

namespace Fendezo.Muitine.Warehouse
{
  public class MsStorageDetailMarkupUiModelForm : UiModelForm
  {
    private DataSourceEventArgs eventArgs;
    private MsStorageDetail randomStorage;

    public MsStorageDetailMarkupUiModelForm()
    {
      UiFormStyle = UiFormStyle.Dialog | UiFormStyle.DeactivateClose;
      CloseOnEscape = true;
    }

    private bool AtLeastOneReleaseExist { get => randomStorage != null; }

    public void Initialize(Factory factory, DataSourceEventArgs eventArgs, MsStorageDetail detail)
    {
      this.eventArgs = eventArgs;
      // The caller's event is marked cancelled here, before the form is built.
      eventArgs.Cancel = true;
      this.randomStorage = detail;
      Initialize(factory);
    }

    public override void SetStyle(IUiForm form)
    {
      // With a detail, the popup matches the area's width and left edge; without one, it is 200
      // wide and aligned to the area's right edge. For an area at X 100 with width 300, that gives
      // x 100 and width 300, or x 200 and width 200.
      int startWidth = AtLeastOneReleaseExist ? eventArgs.Area.Width : 200;
      form.MinimumSize = new System.Drawing.Size(startWidth, 20);

      if (eventArgs != null && !eventArgs.Area.IsEmpty)
      {
        int x = (AtLeastOneReleaseExist) ? eventArgs.Area.Location.X :
                                           eventArgs.Area.Location.X + eventArgs.Area.Width - 200;

        // The rectangle has zero height and only anchors the form just below the area's bottom
        // edge.
        Rectangle area = new Rectangle(
          new Point(x, eventArgs.Area.Location.Y + eventArgs.Area.Height),
          new Size(startWidth, 0));
        form.AdjustLocationByControlRectangle(area);
      }
      else
        AutoCenter = true;
    }

    public override IUiControl GetControl()
    {
      MuitineFormMarkdownRenderer renderer = new ReleaseHead.MsStorageDetailHtmlViewRenderer(randomStorage, null);
      renderer.Run();
      IUiWebBrowser webBrowser = Factory.UserInterface.WebBrowsers.WebBrowser;
      webBrowser.UiDockStyle = Klevas.Core.Controls.UiDockStyle.Fill;
      webBrowser.DocumentText = renderer.Result;

      IUiForm form = base.GetControl() as IUiForm;
      form.BackColor = Color.White;
      // Auto-adjustment is turned off, so the fixed 900 by 210 size set below is kept.
      form.AutoAdjustDimensions = false;
      form.AddControl(webBrowser);
      form.Size = new Size(900, 210);

      return form;
    }
  }
}
