/*
 * Lays out the D52 guarantee editor at fixed pixel rectangles: a policy section and a
 * customs-guarantee section, each opened by a heading label, then caption labels on the left and
 * the controller's inputs starting around x 198.
 */
using System.Drawing;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.Bd.Bnd23
{
    public class D52DataUiModelDescriptor : MuitineDocumentUiModelDescriptor<D52DataUiModelController>
    {
        public D52DataUiModelDescriptor(D52DataUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            // Section heading, drawn with the default font size and defaultValue set, unlike the
            // plain caption labels below.
            Add(controller.GetLabelControl(Lang.GetString("InsuranceCompanyPolicy"), UiSystem.Instance.Factory.Metrics.DefaultFont.Size,
                    defaultValue: true), 
                new Rectangle(12, 8, 180, 17));
            Add(controller.GetLabelControl(Lang.GetString("PolicyNumber")), new Rectangle(40, 27, 140, 32));
            Add(controller.D52N, new Rectangle(199, 37, 192, 21));
            Add(controller.GetLabelControl(Lang.GetString("CustomsGuarantee"), UiSystem.Instance.Factory.Metrics.DefaultFont.Size,
                    defaultValue: true),
                new Rectangle(12, 62, 103, 17));
            Add(controller.GetLabelControl(Lang.GetString("PolicyRegistrationNo")),new Rectangle(9, 80, 188, 21));
            // Registration number row: the SAR control sits at the same y of 88, just to the right
            // of this text box, which ends at x 390.
            Add(controller.D52NC_RN,new Rectangle(198, 88, 192, 21));
            Add(controller.D52SAR, new Rectangle(395, 88, 64, 19));
            Add(controller.GetLabelControl(Lang.GetString("LoginCode")), new Rectangle(56, 100, 135, 17));
            Add(controller.D52NC_PK, new Rectangle(198, 112, 48, 21));
            Add(controller.GetLabelControl(Lang.GetString("GuaranteeCompanyName")), new Rectangle(14, 125, 183, 17));
            Add(controller.D52G, new Rectangle(198, 135, 227, 21));
        }
    }
}
