/*
 * Shows the goods items of an HxDocument as a directly edited list, one page at a time through an
 * HxDocumentNavigator, with a navigator bar as the status control. The list data is
 * navigator.View, and the document is re-paged whenever its goods count changes. Navigator actions
 * run with drawing suspended, then refresh the bar and focus the current good. Each good's edit
 * container is cached per GoodsItemGroup instance so it can be reused. Each row controller
 * forwards state changes to the document controller and delete requests to this list.
 * GetStatusControl must run before UpdateScreenElements, because it sets the navigator control and
 * controller.
 */
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.IMdas.Hx;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.ActionManager;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;

namespace Fendezo.Muitine.IMdas.List
{
    public class HxGoodsListUiModelDescriptor : UiModelListDescriptor<GoodsItemGroup>
    {
        readonly HxDocumentUiModelController hxDocumentController;
        HxDocument document;
        HxDocumentNavigator navigator;
        HxDocumentNavigatorUiModelController navigatorController;
        IUiContainer navigatorControl = null;
        /// <summary>
        /// Maps each GoodsItemGroup instance to the container built for it, so revisiting a good
        /// reuses its controls.
        /// </summary>
        readonly Dictionary<GoodsItemGroup, IUiContainer> controlsCache = new Dictionary<GoodsItemGroup, IUiContainer>();

        /// <summary>
        /// The base gets no data at first. DataSource is assigned only after the navigator has
        /// paged the document.
        /// </summary>
        public HxGoodsListUiModelDescriptor(HxDocumentUiModelController hxDocumentController, HxDocument document) : base(null)
        {
            this.hxDocumentController = hxDocumentController;
            this.document = document;
            this.navigator = new HxDocumentNavigator(document);
            // This must come before GetData, which returns navigator.View.
            navigator.Update();
            base.DataSource = GetData() as IOrmActionCollection;
            // The refresh is posted through UiSystem.Context rather than run inside the event
            // handler.
            document.GoodsCountChanged += (object sender, EventArgs e) => UiSystem.Context.Post((object state) => GoodsCountChanged(), null);
        }

        protected override IUiContainer GetStatusControl()
        {
            navigatorController = new HxDocumentNavigatorUiModelController(Factory, navigator);
            HxDocumentNavigatorUiModelDecriptor uiModelDecriptor = new HxDocumentNavigatorUiModelDecriptor(navigatorController);
            uiModelDecriptor.Initialize(Factory);

            // The navigator controller passes page moves here as actions instead of applying them
            // itself.
            navigatorController.NavigatorActionRequest += OnNavigatorActionRequest;

            navigatorControl = uiModelDecriptor.GetControl() as IUiContainer;
            return navigatorControl;
        }

        /// <summary>
        /// The only await is on an already completed task, so everything runs synchronously.
        /// Drawing is suspended on the form, the parent and the list in that order. The finally
        /// block resumes all three even if the action throws.
        /// </summary>
        async void OnNavigatorActionRequest(Action action)
        {
            IUiForm form = this.Control.GetRootContainer() as IUiForm;
            IUiControl parent = this.Control.GetParentControl();
            try
            {
                form?.SuspendDrawing();
                parent?.SuspendDrawing();
                this.Control.SuspendDrawing();
                action();
                UpdateScreenElements();
                // Focus moves only when the current good already has a cached container.
                if (controlsCache.TryGetValue(navigator.CurrentGood, out IUiContainer container))
                    container.FirstControl.Focus();
                await Task.CompletedTask;
            }
            finally
            {
                form?.ResumeDrawing();
                parent?.ResumeDrawing();
                this.Control.ResumeDrawing();
            }
        }

        public void AttachDocumenEvents(MuitineUiModelController<GoodsItemGroup> controller)
        {
            // Passes the original sender on to the document controller.
            controller.DocumentStateChanged += (object sender, EventArgs e) => hxDocumentController.OnDocumentStateChanged(sender);
        }

        protected override void AfterListViewUpdate()
        {
            base.AfterListViewUpdate();
            UpdateScreenElements();
        }

        private void UpdateScreenElements()
        {
            // The bar shows only with more than one page; a null navigator or page list hides it.
            if (navigator?.Pages?.Count > 1)
                navigatorControl.Visible = true;
            else
                navigatorControl.Visible = false;
            navigatorController.UpdateBindings();
        }

        /// <summary>
        /// Re-paging reuses the navigator-action path, so a change in the goods count gets the same
        /// suppressed drawing, refresh and focus.
        /// </summary>
        void GoodsCountChanged() => OnNavigatorActionRequest(() => navigator.Update());

        public override IEnumerable GetData() => navigator.View;

        protected override void InitializeComponent()
        {
        }

        /// <summary>
        /// Both null, so the list has neither header nor footer.
        /// </summary>
        protected override IUiGridHeaderControl GetGridHeaderControl() => null;
        
        protected override IUiGridHeaderControl GetGridFooterControl() => null;

        protected override IUiModelController GetController(Klevas.Core.Orm.IOrmDataRow dataRow)
        {
            HxGoodItemUiModelController controller = new HxGoodItemUiModelController(Factory, dataRow as GoodsItemGroup);
            controller.IsEditMode = true;
            // The controller is refreshed and wired before it is returned, so its controls match
            // the row from the first display.
            controller.UpdateScreenElements();
            AttachDocumenEvents(controller);
            return controller;
        }

        protected override IUiList GetListControl()
        {
            return Factory.UserInterface.Lists.DirectEditList;
        }

        public override IUiModelDescriptor GetEditUiModelDescriptor(IUiModelController controller)
        {
            // The casts assume the controller came from GetController; any other type throws
            // InvalidCastException.
            HxGoodItemUiModelDescriptor descriptor = new HxGoodItemUiModelDescriptor((HxGoodItemUiModelController)controller);
            descriptor.Initialize(Factory);
            ((HxGoodItemUiModelController)controller).DeleteRequest += (FilterExpression item) =>
            {
                // A delete request removes the item through DeleteData as a Delete operation, with
                // an empty rectangle.
                this.DeleteData(UiGridEditOperationType.Delete, item, Rectangle.Empty, true);
            };
            descriptor.AutoSize = true;
            return descriptor;
        }

        protected override IUiControl GetItemDataContainer(UiGridDataRow row, UiModelDescriptorGetter uiModelDescriptorGetter)
        {
            IUiContainer result;
            GoodsItemGroup goodsItemGroup = row.Data as GoodsItemGroup;
            // A cache hit returns the existing container. A miss builds one through base, gives it
            // 2-unit padding and stores it.
            if (controlsCache.ContainsKey(row.Data as GoodsItemGroup))
            {
                result = controlsCache[goodsItemGroup];
            }
            else
            {
                result = base.GetItemDataContainer(row, uiModelDescriptorGetter) as IUiContainer;
                result.UiPadding = new UiPadding(2);
                controlsCache.Add(goodsItemGroup, result);
            }
            return result;
        }

        void BdGoodItemControllerDeleteRequest(FilterExpression item)
        {
            this.DeleteData(UiGridEditOperationType.Delete, item, Rectangle.Empty, true);
        }
    }
}
