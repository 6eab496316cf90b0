/*
 * Serves as the base edit controller for list-item rows of a document group. It wraps either a
 * single row or a whole list. With a list, it edits the list's first item and keeps the list so it
 * can tell when there are several items. InitializeControls lazily creates a sequence-number box,
 * a list button and a hidden VARIOUS caption. The button opens a list dialog whose grid descriptor
 * comes from the virtual GetListDescriptor. It then refreshes the screen and raises a state
 * change.
 */
using Fendezo.Klevas;
using Fendezo.Muitine.Core.Document;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.BdBisListForm;
using Fendezo.Muitine.IMdas.Hx;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using System;
using System.Drawing;

namespace Fendezo.Muitine.IMdas.List
{
    public class HxDocumentListItemUiModelController<T> : HxDocumentGroupUiModelController<T> where T : HxDocumentListItem, new()
    {
        /// <summary>
        /// These stay null until InitializeControls runs. DocVarious tolerates that through "?.",
        /// but ListButton and INumer throw.
        /// </summary>
        Lazy<IUiControl> docVarious;
        Lazy<IUiControl> listButton;
        Lazy<IUiBindableControl> iNumer;
        /// <summary>
        /// Only the two constructors that take a caption set it; otherwise GetFormCaption returns
        /// null.
        /// </summary>
        readonly string caption;

        public IUiControl DocVarious => docVarious?.Value;
        public IUiControl ListButton => listButton.Value;
        public IUiBindableControl INumer => iNumer.Value;
        public string Type { get; internal set; }
        public string Langel { get; internal set; }
        /// <summary>
        /// Only the list constructor sets this. With the other constructors it stays null, so
        /// VARIOUS is never shown.
        /// </summary>
        public HxDocumentListItemList<T> List { get; private set; }

        public HxDocumentListItemUiModelController()
        {
        }

        public virtual string GetFormCaption()
        {
            return caption;
        }

        public HxDocumentListItemUiModelController(Factory factory, T dataSource, string caption = null) : base(factory, dataSource)
        {
            this.caption = caption;
        }

        /// <summary>
        /// list.First becomes the edited row, so a null list throws before the body runs.
        /// </summary>
        public HxDocumentListItemUiModelController(Factory factory, HxDocumentListItemList<T> list, string caption = null) : base(factory, list.First)
        {
            this.List = list;
            this.caption = caption;
        }

        public HxDocumentListItemUiModelController(Factory factory, IOrmDataRow dataSource) : base(factory, dataSource)
        {

        }

        protected override void InitializeControls()
        {
            base.InitializeControls();
            iNumer = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.sequenceNumber));
            listButton = new Lazy<IUiControl>(() =>
            {
                IUiControl c = GetButton(Lang.GetString("Sarasas"), DocumentsListButtonClick, new Size(49, 19));
                // Keeps keyboard tabbing from stopping on the button.
                c.TabStop = false;
                return c;
            });

            docVarious = new Lazy<IUiControl>(() =>
            {
                IUiControl result = GetDocumentCaption(Lang.GetString("VARIOUS"), 8);
                // It takes the width its group gives it: hidden, it widened the packaging and duty
                // groups of a good over their neighbours (procedure, the packaging list's button).
                result.Visible = false;
                return result;
            });
        }

        /// <summary>
        /// Returns null by default. Subclasses return the descriptor for the dialog's grid.
        /// </summary>
        protected virtual IUiModelListDescriptor GetListDescriptor(DocumentGroup document) => null;

        void DocumentsListButtonClick()
        {
            UiSystem.ShowDialog(() =>
            {
                // The form gets the row, the caption, a callback that resolves each document
                // through the virtual GetListDescriptor, and this controller.
                BdBisListUiModelForm<T> form = new BdBisListUiModelForm<T>(dataSource, GetFormCaption(), document => GetListDescriptor(document), this);
                form.Initialize(UiSystem.Instance.Factory);

                return form.GetControl() as IUiForm;
            });
            // Once the dialog call returns, the screen is refreshed and listeners are told the
            // state changed. This lets edits made in the dialog show here.
            UpdateScreenElements();
            OnDocumentStateChanged(this);
        }

        public override void UpdateScreenElements()
        {
            base.UpdateScreenElements();
            // Hidden when List is null or holds one item; shown from two items up.
            if (DocVarious != null)
                this.DocVarious.Visible = this.List?.Count > 1;
        }

        protected override IUiModelControl GetControlByDataSource(string dataSource)
        {
            // Only "NumberText", in any case, maps to a control; any other name gives null.
            if (dataSource.Equals("NumberText", StringComparison.OrdinalIgnoreCase))
                return GetControl("INUMER", "", INumer, INumer);
            return null;
        }
    }
}
