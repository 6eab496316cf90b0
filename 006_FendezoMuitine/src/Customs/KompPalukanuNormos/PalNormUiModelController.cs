/*
 * Exposes three text box controls bound to the nuo, iki and delsp columns of a pal_norm data row.
 * InitializeControls only wraps each control's construction in a Lazy, so a control is built,
 * captioned and bound on its first property read and reused afterwards; reading a property before
 * InitializeControls has run finds a null field.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Customs.EUR1;
using System;
using System.Windows.Forms;

namespace Fendezo.Muitine.Customs.KompPalukanuNormos
{
    public class PalNormUiModelController : UiModelController<pal_norm>
    {
        public PalNormUiModelController(Factory factory, IOrmDataRow dataEngine) : base(factory, dataEngine)
        {
        }

        public PalNormUiModelController() : base()
        {
        }

        private Lazy<UiModelControl> nuoTextBox;
        private Lazy<UiModelControl> ikiTextBox;
        private Lazy<UiModelControl> normaTextBox;

        public UiModelControl NuoTextBox { get { return nuoTextBox.Value; } }
        public UiModelControl IkiTextBox { get { return ikiTextBox.Value; } }
        public UiModelControl NormaTextBox { get { return normaTextBox.Value; } }

        protected override void InitializeControls()
        {
            base.InitializeControls();
            // The lambda reads the dataSource field when Value is first requested, not when
            // InitializeControls runs, so the binding uses whatever source the controller holds at
            // that moment.
            nuoTextBox = new Lazy<UiModelControl>(() =>
            {

                var cntrl = GetControl("nuo", Lang.GetString("DataNuo"),
                    Factory.UserInterface.TextBoxes.TextBox, Factory.UserInterface.TextBoxes.TextBox);
                // Only the nuo control hides its caption; the other two keep theirs.
                cntrl.HasCaption = false;
                cntrl.SetBinding(dataSource, "nuo");
                return cntrl;
            });
            ikiTextBox = new Lazy<UiModelControl>(() =>
            {
                var cntrl = GetControl("iki", Lang.GetString("iki"),
                    Factory.UserInterface.TextBoxes.TextBox, Factory.UserInterface.TextBoxes.TextBox);
                cntrl.SetBinding(dataSource, "iki");
                return cntrl;
            });
            normaTextBox = new Lazy<UiModelControl>(() =>
            {
                // NormaTextBox takes its caption from the Norma string but binds to the delsp
                // column.
                var cntrl = GetControl("delsp", Lang.GetString("Norma"),
                    Factory.UserInterface.TextBoxes.TextBox, Factory.UserInterface.TextBoxes.TextBox);
                cntrl.SetBinding(dataSource, "delsp");
                return cntrl;
            });
        }
    }
}
