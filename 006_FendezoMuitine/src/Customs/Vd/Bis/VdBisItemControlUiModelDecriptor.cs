/*
 * Places the VD bis item editor's controls at fixed pixel positions: the VD bis and goods number
 * fields on the left, the item navigation buttons in a column, and a picture on the right. It
 * removes the navigation buttons, the picture, the copy button and two number boxes from the tab
 * order. It also gives the resulting control a minimum size and a light grey background.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Customs.Vd.Bis
{
    /// <summary>
    /// Класс дескриптора списка товаров VD bis формирования.
    /// </summary>
    public class VdBisItemControlUiModelDecriptor : MuitineDocumentPartUiModelDescriptor<VdBisUiModelController>
    {
        public VdBisItemControlUiModelDecriptor(VdBisUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            #region VD BIS
            // The field rows sit at y 6, 32 and 54, each starting at x 10, with a number box at x
            // 85 and further fields after it. The copy button spans 150 px in its own row at y 80.
            Add(controller.VdbismapControls.LapoNrTextBox, new System.Drawing.Rectangle(10, 6, 62, 17));
            Add(controller.VdbismapControls.VdBisNoTextBox, new System.Drawing.Rectangle(85, 6, 22, 17));
            Add(controller.VdbismapControls.LblPuseTextBox, new System.Drawing.Rectangle(95, 6, 57, 17));
            Add(controller.VdbismapControls.PrekesNrTextBox, new System.Drawing.Rectangle(10, 32, 66, 17));
            Add(controller.VdbismapControls.VdPrekNoTextBox, new System.Drawing.Rectangle(85, 32, 20, 17));
            Add(controller.VdbismapControls.SkaiciusTextBox, new System.Drawing.Rectangle(105, 32, 35, 17));
            Add(controller.VdbismapControls.BdPrekesNrTextBox, new System.Drawing.Rectangle(10, 54, 65, 17));
            Add(controller.VdbismapControls.BdPrekNoTextBox, new System.Drawing.Rectangle(85, 54, 20, 17));
            Add(controller.VdbismapControls.D5TextBox, new System.Drawing.Rectangle(105, 54, 35, 17));
            Add(controller.VdbismapControls.CopyD14Button, new System.Drawing.Rectangle(10, 80, 150, 23));
            #endregion
            #region Nav
            // The navigation buttons stack 24 px apart (at y 10, 34, 58 and 82) in one column at x
            // 165, which matches the height of the field block.
            Add(controller.FirstItemButton, new System.Drawing.Rectangle(165, 10, 21, 21));
            Add(controller.PreviousItemButton, new System.Drawing.Rectangle(165, 34, 21, 21));
            Add(controller.NextItemButton, new System.Drawing.Rectangle(165, 58, 21, 21));
            Add(controller.LastItemButton, new System.Drawing.Rectangle(165, 82, 21, 21));
            #endregion
            #region Picture
            Add(controller.PictureControl, new System.Drawing.Rectangle(204, 10, 72, 96));
            #endregion

            // The chained assignment sets every listed TabStop to false. Tab therefore moves only
            // among the LapoNr, VdBisNo, LblPuse, PrekesNr, Skaicius, BdPrekesNr and D5 text
            // boxes.
            controller.FirstItemButton.TabStop =
            controller.PreviousItemButton.TabStop =
            controller.NextItemButton.TabStop =
            controller.LastItemButton.TabStop =
            ((IUiControl)controller.PictureControl).TabStop =
            controller.VdbismapControls.CopyD14Button.TabStop =
            controller.VdbismapControls.BdPrekNoTextBox.TabStop =
            controller.VdbismapControls.VdPrekNoTextBox.TabStop = false;
        }

        public override Fendezo.Klevas.Core.Controls.IUiControl GetControl()
        {
            var control = base.GetControl();
            // The minimum height of 110 px covers the copy button, which ends at y 103 (80 + 23).
            control.MinimumSize = new System.Drawing.Size(135, 110);
            control.BackColor = System.Drawing.ColorTranslator.FromHtml("#dcdcdc");
            return control;
        }
    }
}
