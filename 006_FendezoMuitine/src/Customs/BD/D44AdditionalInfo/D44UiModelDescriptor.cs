/*
 * Lays out the D44 form for a D44UiModelController. It adds a localized heading label, then a line
 * break, then the controller's radio button followed by a group element, and last the controller's
 * container wrapper control.
 */
using Fendezo.Muitine.Customs.BD.Goods;
using System.Drawing;
using static Fendezo.Muitine.Core.CommonFormCaptions;
using static Fendezo.Klevas.Lang;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Controls;

namespace Fendezo.Muitine.Customs.Bd.D44AdditionalInfo
{
    public class D44UiModelDescriptor : UiModelDescriptor<D44UiModelController>
    {
        #region Конструкторы

        public D44UiModelDescriptor(D44UiModelController controller) : base(controller)
        {
        }

        #endregion Конструкторы


        #region Методы

        /// <summary>
        /// Builds a small, 7-point, dark-red label from the controller's label factory.
        /// </summary>
        private IUiControl GetWarningLabel(string text)
        {
            var warningLabel = controller.GetLabelControl(text, fontSize: 7f);
            warningLabel.ForeColor = Color.DarkRed;

            return warningLabel;
        }

        #endregion Методы

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            Add(controller.GetLabelControl(Lang.GetString("D44AdditionalInfoLabel")))
            .Add(new UiModelNextLine());
            // Add returns an object that accepts a further Add, so the group element is placed
            // right after the radio button.
            Add(controller.D44RadioButton)
            .Add(new UiModelGroupSimple());
            Add(controller.ContainerWrapperControl);
        }
    }
}
