/*
 * Hosts a customs document's goods page inside a scrolling white panel. ConfigureEditContainer
 * builds a page container from a BisPageUiModelController, and that controller calls
 * CreateGoodContainer once for each good; the previous page container is removed and disposed
 * first. NavigateToGoodAndFocus compares the navigator's current good with the last one seen and
 * rebinds the page only when the good or page differs. FocusActiveGood queues focusing of the
 * current good's field through UiSystem and scrolls that good into view. The fields
 * activeContainer and activeGood carry state between these calls, and every method that reads
 * controller needs the constructor that receives it.
 */
#region Import directives

using System; 
using System.Drawing; 
using System.Windows.Forms; 

using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;

using Fendezo.Framework.Core.Documents;
 
using Fendezo.Muitine.Core.Document;
 
using Fendezo.Muitine.Customs.BD.Goods; 


#endregion

namespace Fendezo.Muitine.Customs.Bd.Bis 
{ 
	public class BdBisDocumentUiModelUserControl: UiModelUserControl 
    { 
        /// <summary>
        /// Document-level controller that supplies DataSource, its Navigator and
        /// NavigatorController; only the second constructor assigns it.
        /// </summary>
        private readonly BisDocumentUiModelController controller = null; 
        /// <summary>
        /// Page container currently in the panel; each ConfigureEditContainer replaces it, and
        /// UiControlDisposing disposes it.
        /// </summary>
        private IUiContainer activeContainer = null; 
        private BisPageUiModelController activeController = null; 
        /// <summary>
        /// Good seen at the last NavigateToGoodAndFocus, kept as the baseline for IsGoodChanged.
        /// </summary>
        private BDGood activeGood = null; 

        public BdBisDocumentUiModelUserControl(): base() 
        {
        }

        public BdBisDocumentUiModelUserControl(BisDocumentUiModelController controller): base() 
        {
            this.controller = controller; 
        }


		/// <summary>
		/// Turning off AutoSize and turning on AutoScroll lets the page container be wider or
		/// taller than the view, so the panel scrolls instead of growing.
		/// </summary>
		protected override void ConfigureControl() 
        {
            var control = (IUiContainer)this.Control; 


            control.BackColor = System.Drawing.Color.White; 
            control.AutoSize = false;  
            control.AutoScroll = true;
            
            ConfigureEditContainer(); 
        } 


        internal void ConfigureEditContainer()
        {
            var control = (IUiContainer)this.Control; 
            try 
            { 
                // Layout stays suspended while containers are swapped; the finally block resumes
                // it and performs layout even if a step throws.
                control.SuspendLayout(); 

                // The scroll position goes back to the origin first, so the new container placed
                // at (0,0) shows at the top.
                control.AutoScrollPosition = new Point(0, 0); 

                // Null on the first call; on later calls the old container is removed before it is
                // disposed.
                if (activeContainer != null) 
                { 
                    control.RemoveControl(activeContainer); 
                    (activeContainer as IDisposable)?.Dispose(); 
                } 


                // GoodIndex is raised to a floor of 2 before the page controller reads the
                // navigator; for example, 0 or 1 becomes 2.
                if (controller.DataSource.Navigator.GoodIndex < 2) 
                    controller.DataSource.Navigator.GoodIndex = 2; 

                activeController = new BisPageUiModelController(this.Factory, controller.DataSource.Navigator); 

                // When a good item is entered, the navigator's GoodIndex follows that good's D321
                // value and the bindings are refreshed without firing change actions.
                activeController.GoodItemEntered += (sender, e) => 
                { 
                    var good = controller?.DataSource?.GetActiveGood(false); 
                    if (good != null) 
                    { 
                        controller.DataSource.Navigator.GoodIndex = good.D321.Value; 

  
                        controller.NavigatorController.UpdateBindingsWithoutChangeActions(); 
                    } 
                }; 

                activeController.DocumentStateChanged += (sender, e) => controller.OnDocumentStateChanged(sender);  

                // The descriptor calls this lambda once for each good container; its parameter
                // hides the controller field, so inside it the name refers to the good controller.
                var descriptor = new BisPageUiModelDescriptor(activeController, 
                    controller => CreateGoodContainer(controller)); 

                descriptor.Initialize(this.Factory); 


                activeContainer = descriptor.GetControl() as IUiContainer; 

                activeContainer.UiAnchorStyle = UiAnchorStyle.Top | UiAnchorStyle.Left; 
                // The container stays hidden until it has been added to the panel.
                activeContainer.Visible = false; 

                activeContainer.Location = new Point(0, 0); 
                activeContainer.UiAnchorStyle = UiAnchorStyle.Top | UiAnchorStyle.Left; 
                activeContainer.Location = new Point(0, 0); 

                // The panel's minimum width only grows: with a minimum of 600 and a container 800
                // wide, the minimum becomes (800, 0).
                if (control.MinimumSize.Width < activeContainer.Size.Width) 
                    control.MinimumSize = new Size(activeContainer.Size.Width, 0);

                // Exceptions from focusing or adding are swallowed here, and the outer finally
                // still resumes layout.
                try
                { 
                    (control?.GetRootContainer() as IUiControl)?.Focus(); 

                    control.AddControl(activeContainer); 
                    activeContainer.Visible = true; 

                    // Scrollbars appear whenever the panel is smaller than the container.
                    control.AutoScrollMinSize = activeContainer.Size; 
                } 
                catch 
                { 

                } 
            } 
            finally 
            { 
                control.ResumeLayout(true); 
            } 
        } 

  
        /// <summary>
        /// Updates activeGood and rebinds when needed; no focus call happens here.
        /// </summary>
        internal void NavigateToGoodAndFocus()
        {
            var control = (IUiContainer)this.Control; 
            try 
            { 
                control.SuspendLayout(); 
  
                // The old value is kept so IsGoodChanged can compare it with the navigator's new
                // good.
                BDGood previousGood = activeGood; 

                activeGood = controller.DataSource.Navigator.Good;

                if (IsGoodChanged(previousGood)) 
                    ChangeGoodsDataSource();  
            } 
            finally 
            { 
                control.ResumeLayout(true); 
            } 
        } 


        /// <summary>
        /// Asks the page descriptor to rebind to the navigator's data; if the root form is a
        /// MuitineDocumentUiModelForm, it also updates that form's controls dispatcher.
        /// </summary>
        internal void ChangeGoodsDataSource()
        {
            var control = (IUiContainer)this.Control; 


            (activeContainer.Model as BisPageUiModelDescriptor)?.ChangeDataSource();

            var root = control.GetRootContainer() as IUiForm;
            if (root != null) 
            { 
                var documentForm = root.Model as MuitineDocumentUiModelForm; 
                if (documentForm != null) 
                    documentForm?.ControlsDispatcher.Update(true); 
            } 
        } 
         
		/// <summary>
		/// Chooses the Bdk descriptor when the header's IsBdk is true and the BD good descriptor
		/// otherwise; Initialize must run before UpdateScreenElements and GetControl.
		/// </summary>
		private IUiContainer CreateGoodContainer(BdBisGoodUiModelController controller) 
        { 
            IUiModelDescriptor descriptor = null; 

            if(controller.DataSource.Bd.Header.IsBdk.Value) 
                descriptor = new Bdk.Bis.BdkBisDocumentUiModelDescriptor(controller); 
            else
                descriptor = new BdBisGoodUiModelDescriptor(controller); 


            descriptor.Initialize(this.Factory); 


            controller.UpdateScreenElements();


            var container = descriptor.GetControl() as IUiContainer; 

            container.UiPadding = new UiPadding(4); 
              
            // Enter keeps the navigator in sync with the entered good; the Leave handler does
            // nothing.
            container.Enter += (sender, e) => OnGoodContainerEnter(sender as IUiContainer); 
            container.Leave += (sender, e) => OnGoodContainerLeave(sender as IUiContainer); 
             
            
            return container; 
        }

		private void OnGoodContainerEnter(IUiContainer container)
        {
            var descriptor = container.Model as IUiModelDescriptor;
            if (descriptor == null) return;

            var goodController = descriptor.Controller as BdBisGoodUiModelController;
            if (goodController == null) return;

            var good = goodController.DataSource;
            if (good == null) return;


            // Bindings are refreshed only when the entered good's D321 differs from the
            // navigator's GoodIndex; unlike GoodItemEntered, this handler does not set GoodIndex.
            if (good.D321.Value != good.Bd.Navigator.GoodIndex)
            {
                controller.NavigatorController.UpdateBindingsWithoutChangeActions();
            }
        }

		internal void FocusActiveGood()
        {
            IUiContainer activeGoodContainer = null;


            // The active container can be a single good's container; otherwise it is a page, and
            // the container for the navigator's BisGood is looked up inside it.
            var abstractGoodDescriptor = activeContainer.Model as AbstractBisGoodUiModelDescriptor;
            if (abstractGoodDescriptor != null) 
                activeGoodContainer = activeContainer; 


            if (activeGoodContainer == null) 
            { 
                var descriptor = activeContainer.Model as BisPageUiModelDescriptor;
                if (descriptor != null)
                    activeGoodContainer = descriptor.GetGoodContainer(controller.DataSource.Navigator.BisGood); 
            } 
            

            if (activeGoodContainer == null) 
                return; 


            // The focus work is queued on UiSystem, and the main form's menu is refreshed in the
            // continuation.
            UiSystem.StartNew(() => 
            { 
                var control = (IUiContainer)this.Control; 
                BDGood good = null; 

                try 
                { 
                    control.SuspendLayout(); 


                    var activeGoodDescriptor = activeGoodContainer.Model as AbstractBisGoodUiModelDescriptor;
                    if (activeGoodDescriptor == null) return;

                    var goodController = activeGoodDescriptor.Controller as BdBisGoodUiModelController;
                    if (goodController == null) return;

                    good = goodController.DataSource;


                    // The one-time focus item takes priority over the good's D33.D33 item; if no
                    // control maps to the chosen item, goodController.D33 gets focus instead.
                    IDocumentItem controlSource = good?.OneTimeFocusDocumentItem; 

                    if (controlSource == null)
                        controlSource = good?.D33?.D33;



                    var rootContainer = activeGoodContainer.GetRootContainer() as IUiForm;
                    var rootDocumentForm = rootContainer.Model as MuitineDocumentUiModelForm; 

                    var controlToFocus = rootDocumentForm.GetControlByDocumentItem(controlSource as IDocument);

                    if (controlToFocus != null)
                        controlToFocus?.Focus();
                    else
                        goodController.D33.Focus();


                    control.ScrollIntoView(activeGoodContainer); 
                } 
                finally 
                { 
                    // The one-time item is cleared so it is used only once, and validation mode is
                    // switched on; early returns made before good is assigned skip both steps.
                    if (good != null) 
                    { 
                        good.OneTimeFocusDocumentItem = null; 
                        good.Bd.IsValidationMode = true; 
                    } 


                    control.ResumeLayout(false); 
                } 
            }).ContinueWithUiExt(() => 
            { 
                UiSystem.MainForm?.RefreshMenu(); 
            }); 
        } 
 
		private void OnGoodContainerLeave(IUiContainer container)
        {
        } 

  
        protected override IUiControl CreateControl()
        {
            return this.Factory.UserInterface.Containers.Panel;
        }

		/// <summary>
		/// Does the same as ConfigureEditContainer but swallows any exception; layout suspension is
		/// nested here and resumed by both finally blocks.
		/// </summary>
		internal void Reset()
        {
            var control = (IUiContainer)this.Control; 
            try 
            { 
                control.SuspendLayout(); 
  
                ConfigureEditContainer(); 
            }
            catch 
            { 
            } 
            finally 
            { 
                control.ResumeLayout(true); 
            } 
        } 

        /// <summary>
        /// The page container is disposed and its reference cleared before base disposal runs.
        /// </summary>
        public override void UiControlDisposing(bool isDisposing)
        {
            (activeContainer as IDisposable)?.Dispose(); 
            activeContainer = null; 

            base.UiControlDisposing(isDisposing);
        }

  
        /// <summary>
        /// Returns true when there is no previous good. A pending goods-count flag is cleared and
        /// counts as a change once. Otherwise one-item mode compares D321 values and page mode
        /// compares page numbers; for example, previous page 3 against navigator page 4 gives true.
        /// </summary>
        private bool IsGoodChanged(BDGood checkedGood) 
        { 
            if (checkedGood == null) 
                return true;


            var navigator = controller?.DataSource?.Navigator; 

            // Clearing the flag makes the count change trigger exactly one rebind.
            if (navigator.IsGoodsCountJustChanged) 
            { 
                navigator.IsGoodsCountJustChanged = false; 
                return true;  
            } 
            else 
            { 
                if (navigator?.IsOneItemMode ?? true) 
                { 
                    if (checkedGood?.D321?.Value != navigator?.Good?.D321?.Value) 
                        return true; 
                } 
                else 
                { 
                    if (checkedGood?.BisPage?.PageNo != navigator?.BisDocument?.PageNo) 
                        return true;    
                } 


                return false; 
            } 
        } 
 
    } 
} 
