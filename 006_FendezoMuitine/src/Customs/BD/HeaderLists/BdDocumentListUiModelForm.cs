/*
 * Base tool-window form for BD document lists. It builds the list descriptor through a supplied
 * getter and remembers the window size between uses through environment parameters. It places the
 * window either centred or next to a given rectangle. It can also veto the accept action through a
 * validation callback. GetControl sizes the window from the stored values, and OnSizeChange writes
 * them back. Writing back only starts once the form has been shown.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Core.Parameters;
using Fendezo.Muitine.Customs.BD.BdBisListForm;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.BD.HeaderLists;
using System;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;

namespace Fendezo.Muitine.Customs.BD.HeaderLists
{
    public class BdDocumentListUiModelForm<T> : DataListUiModelForm<T> where T : OrmEntityRow
    {
        bool isShown = false;
        private readonly Func<DocumentGroup, IUiModelListDescriptor> listDescriptorGetter;
        private readonly string informationType;
        private readonly IMuitineControlsFactory controlsFactory;
        private readonly Rectangle locationRectangle;

        private readonly DocumentGroup dataSource;
        /// <summary>
        /// Optional check run by AcceptAction. Its result becomes IsAcceptActionSuccess.
        /// </summary>
        public Func<DocumentGroup, bool> CheckIsRecordValid;
        MuitineEnvironmentParameter<int> formWidth;
        MuitineEnvironmentParameter<int> formHeight;

        /// <summary>
        /// The descriptor comes from the getter passed to the constructor. If it implements
        /// IMuitineControlsFactoryHolder, it receives this form's controlsFactory, which may be
        /// null. A descriptor that is not a UiModelBaseListDescriptor comes back as null.
        /// </summary>
        protected override UiModelBaseListDescriptor GetListDescriptor()
        {
            var descriptor = listDescriptorGetter(dataSource) as UiModelBaseListDescriptor;
            var holder = descriptor as BdBisListForm.IMuitineControlsFactoryHolder;
            if (holder != null) holder.ControlsFactory = controlsFactory;
            return descriptor;
        }

        protected override void SetFormCaption()
        {
            Text = informationType;
        }

        public DocumentGroup DataSource => dataSource;

        /// <summary>
        /// Stored width and height use 0 to mean "not saved yet". SetFormCaption runs last, after
        /// informationType is assigned, because the caption is that string.
        /// </summary>
        public BdDocumentListUiModelForm(DocumentGroup dataSource, string informationType, Func<DocumentGroup, IUiModelListDescriptor> listDescriptorGetter = null,
            IMuitineControlsFactory controlsFactory = null, Rectangle locationRectangle = new Rectangle()) :
            base()
        {
            formWidth = new MuitineEnvironmentParameter<int>(Core.Application.MuitineApplication.Environment, "ListWidth", 0, "", informationType);
            formHeight = new MuitineEnvironmentParameter<int>(Core.Application.MuitineApplication.Environment, "ListHeight", 0, "", informationType);
            this.dataSource = dataSource;
            this.controlsFactory = controlsFactory;
            this.locationRectangle = locationRectangle;
            this.informationType = informationType;
            this.listDescriptorGetter = listDescriptorGetter;
            UiFormStyle = UiFormStyle.Tool;
            CloseOnEscape = true;
            SetFormCaption(); 
        }
        public override IUiControl GetControl()
        {
            var form = base.GetControl() as IUiForm;
            form.AutoSize = false;
            form.AutoAdjustDimensions = false;
            form.IsSaveLocationMode = false;
            form.MaximizeBox = false;
            form.MinimizeBox = false;

            // With no saved width, the width is the sum of (column width + 4) plus 25. For
            // example, columns of 100 and 80 give 104 + 84 + 25 = 213, which the 300 minimum
            // raises to 300.
            var width = 0;
            if (formWidth.Value == 0)
                width = ListDescriptor.Columns.Sum(item => item.Width + 4) + 25;
            else
                width = formWidth.Value;
            width = Math.Max(width, 300);

            // A saved height of 0 or less falls back to the 400 minimum. A saved 500 is kept.
            var height = 0;
            if (formHeight.Value > 0) height = formHeight.Value;
            height = Math.Max(height, 400);

            form.Size = new System.Drawing.Size(width, height);
            return form;
        }
        /// <summary>
        /// isShown keeps the resizes made while the form is being built from overwriting the stored
        /// size. Only sizes after OnFormShown are saved.
        /// </summary>
        protected override void OnSizeChange()
        {
            base.OnSizeChange();
            if (isShown)
            {
                formHeight.Value = UiForm.Height;
                formWidth.Value = UiForm.Width;
            }

        }

        public override void OnFormShown()
        {
            base.OnFormShown();
            isShown = true;
        }
        /// <summary>
        /// The default locationRectangle is empty, so callers that pass none get a centred window.
        /// Otherwise the window is placed relative to the given rectangle.
        /// </summary>
        public override void SetStyle(IUiForm form)
        {


            base.SetStyle(form);
            if (locationRectangle.IsEmpty)
                form.AutoCenter = true;
            else
            {
                form.AutoCenter = false;
                form.AdjustLocationByControlRectangle(locationRectangle);
            }            
        }
        /// <summary>
        /// After the default row is selected in grid editing, the active cell moves to column 1 of
        /// the same row.
        /// </summary>
        protected override void SetActiveRow()
        {
            base.SetActiveRow();
            ListDescriptor.GridContents.SelectDefaultRow();
            if (ListDescriptor.EditType == ListEditType.Grid)
                ListDescriptor.Control.ActiveCell = new System.Drawing.Point(1, ListDescriptor.Control.ActiveCell.Y);
        }
        /// <summary>
        /// Without a callback, IsAcceptActionSuccess keeps whatever value it had. Otherwise it is
        /// set from the check before the base accept runs.
        /// </summary>
        protected override async Task AcceptAction()
        {
            if (CheckIsRecordValid != null)
                IsAcceptActionSuccess = CheckIsRecordValid(dataSource);
            await base.AcceptAction();
        }
    }

}
