/*
 * Edit form for classification records that passes the optional descriptor getter to its base,
 * keeps its own copy, uses the toolbox style and turns off automatic centering after the base
 * styling.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Controls.Forms;
using System;

namespace Fendezo.Muitine.Basic.Classification
{
    public class ClassificationEditForm : MuitineEditForm
    {
        private readonly Func<IUiModelController, IUiModelDescriptor> descriptorGetter;

        public ClassificationEditForm(Func<IUiModelController, IUiModelDescriptor> descriptorGetter = null) : base(descriptorGetter)
        {
            this.descriptorGetter = descriptorGetter;

            UiFormStyle = UiFormStyle.Toolbox;
        }

        public override void SetStyle(IUiForm form)
        {
            base.SetStyle(form);

            // Cleared after base.SetStyle so the base styling cannot turn centering back on.
            AutoCenter = false;
        }
    }
}
