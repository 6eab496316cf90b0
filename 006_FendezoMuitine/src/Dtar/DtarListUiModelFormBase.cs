/*
 * Generic list form for DTAR detail types. Its list descriptor is created with a null default
 * filter. After the form has been shown once, each later activation raises the grid's selected-row
 * change again.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Controls;
using System;

namespace Fendezo.Muitine.Dtar
{
    public class DtarListUiModelFormBase<T> : DataListUiModelForm<T>
        where T: DtarDetail
    {


        public DtarListUiModelFormBase() : base()
        {
            this.SetFormCaption();
        }

        /// <summary>
        /// This stays false until OnFormShown runs, so activations that happen before the first
        /// show do not raise the row change.
        /// </summary>
        private bool isFormShown = false;


        public override void OnFormActivated()
        {
            base.OnFormActivated();
            if (isFormShown)
                ListDescriptor.GridContents.OnSelectedRowChange(this, new EventArgs());
        }

        public override void OnFormShown()
        {
            base.OnFormShown();
            this.isFormShown = true;
        }




        protected override UiModelBaseListDescriptor GetListDescriptor()
        {
            var result = new DtarDetailListUiModelDescriptor();
            result.DefineDefaultFilter(null);
            return result;
        }


    }
}
