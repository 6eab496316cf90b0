/*
 * Builds a compact navigator strip for stepping through the goods of an Hx document, along with
 * the print descriptor and form used for Hx export. The controller creates each button, index box
 * and total label lazily, so no control exists until a property first reads it. The descriptor
 * then reads these controls in a fixed left-to-right order to lay out the strip. Buttons and index
 * edits never move the data themselves: each goes through NavigatorAction, which hands a data step
 * to whoever handles NavigatorActionRequest. After the data source changes, UpdateBindings
 * refreshes the index boxes and rewrites the total labels.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.Messages;
using Fendezo.Muitine.IMdas.Messages;
using System;
using System.Drawing;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class HxDocumentNavigatorUiModelController : MuitineDocumentUiModelController<HxDocumentNavigator>
    {
        /// <summary>
        /// Each Lazy holder is assigned only in InitializeControls, so reading any control property
        /// before that call finds a null field and fails.
        /// </summary>
        Lazy<IUiBindableControl> currentPageTextBox;
        Lazy<IUiBindableControl> currentItemTextBox;
        Lazy<IUiControl> totalPagesLabel;
        Lazy<IUiControl> totalItemsLabel;
        Lazy<IUiControl> currentPageTextBoxContainer;
        Lazy<IUiControl> currentItemTextBoxContainer;
        Lazy<IUiControl> firstPageButton;
        Lazy<IUiControl> previousItemButton;
        Lazy<IUiControl> nextItemButton;
        Lazy<IUiControl> lastPageButton;
        /// <summary>
        /// When true, NavigatorAction drops every request, including those raised by edits to the
        /// index boxes.
        /// </summary>
        bool isNavigatorSuspended = false;

        /// <summary>
        /// Sets a 9-point sans-serif font: the index boxes use it directly, and the caption and
        /// total labels take their size from it.
        /// </summary>
        public HxDocumentNavigatorUiModelController(Factory factory, HxDocumentNavigator dataSource) : base(factory, dataSource)
        {
            DocumentFont = new Font(FontFamily.GenericSansSerif, 9);
        }
        public HxDocumentNavigatorUiModelController() { }

        public IUiControl TotalPagesLabel { 
            get { return totalPagesLabel.Value; }
        }
        public IUiControl TotalItemsLabel
        {
            get { return totalItemsLabel.Value; }
        }

        public IUiBindableControl CurrentPageTextBox { 
            get 
            {
                return currentPageTextBox.Value;
            }
        }

        public IUiBindableControl CurrentItemTextBox
        {
            get
            {
                return currentItemTextBox.Value;
            }
        }
        /// <summary>
        /// This button runs DataSource.FirstGood, so it moves to the first good rather than a page.
        /// LastItemButton likewise runs LastGood.
        /// </summary>
        public IUiControl FirstItemButton
        {
            get
            {
                return firstPageButton.Value;
            }
        }
        public IUiControl PreviousItemButton
        {
            get
            {
                return previousItemButton.Value;
            }
        }
        public IUiControl NextItemButton
        {
            get
            {
                return nextItemButton.Value;
            }
        }
        public IUiControl LastItemButton
        {
            get
            {
                return lastPageButton.Value;
            }
        }
        public IUiControl CurrentPageTextBoxContainer {
            get { return currentPageTextBoxContainer.Value; }
        }

        public IUiControl CurrentItemTextBoxContainer
        {
            get { return currentItemTextBoxContainer.Value; }
        }

        /// <summary>
        /// Only wraps factories in Lazy objects, so the order of these assignments does not matter.
        /// The container factories reach the text boxes through the properties, and those are
        /// resolved only when a container is first built, by which time every field is set.
        /// </summary>
        protected override void InitializeControls()
        {
            base.InitializeControls();
            // Total labels get their text once, when first created, for example "/12" for 12
            // pages. They are not bound, which is why UpdateBindings rewrites them.
            totalPagesLabel = new Lazy<IUiControl>(() => GetLabelControl("/" + DataSource.TotalPages.ToString(), DocumentFont.Size));
            totalItemsLabel = new Lazy<IUiControl>(() => GetLabelControl("/" + DataSource.TotalGoods.ToString(), DocumentFont.Size));
            currentPageTextBoxContainer = new Lazy<IUiControl>(() => GetIntegerParameterTextBoxContainer(() => CurrentPageTextBox));
            currentItemTextBoxContainer = new Lazy<IUiControl>(() => GetIntegerParameterTextBoxContainer(() => CurrentItemTextBox));
            // The strings are names of data source properties that the boxes bind to.
            currentPageTextBox = new Lazy<IUiBindableControl>(() => GetIntegerParameterTextBox("CurrentPageIndex"));
            currentItemTextBox = new Lazy<IUiBindableControl>(() => GetIntegerParameterTextBox("CurrentGoodIndex"));
            firstPageButton = new Lazy<IUiControl>(() => GetPictureButton(Lang.GetString("GoToFirstItem"), Resources.BitmapResources.DataContainer_FastMovePreviousHS, GoToFirst, new Size(32,32)));
           previousItemButton = new Lazy<IUiControl>(() => GetPictureButton(Lang.GetString("GoToPreviousItem"), Resources.BitmapResources.DataContainer_MovePreviousHS, GoToPrevious, new Size(32, 32)));
            nextItemButton = new Lazy<IUiControl>(() => GetPictureButton(Lang.GetString("GoToNextItem"), Resources.BitmapResources.DataContainer_MoveNextHS, GoToNext, new Size(32, 32)));
            lastPageButton = new Lazy<IUiControl>(() => GetPictureButton(Lang.GetString("GoToLastItem"), Resources.BitmapResources.DataContainer_FastMoveNextHS, GoToLast, new Size(32, 32)));
        }

        /// <summary>
        /// Wraps an index box in a left-docked panel of the box's own size, so the box can be kept
        /// vertically centred as the strip's height changes.
        /// </summary>
        private IUiControl GetIntegerParameterTextBoxContainer(Func<IUiBindableControl> controlGetter)
        {
            IUiContainer container = Factory.UserInterface.Containers.Panel;
            container.UiDockStyle = UiDockStyle.Left;
            // Invoking the getter here creates the text box if it has not been built yet.
            var control = controlGetter.Invoke();
            container.AutoSize = false;
            container.Size = control.Size;
            // On each resize the box is re-centred. With a 40-pixel panel and a 16-pixel box, the
            // top becomes (40 - 16) / 2 = 12. Anchoring is set to top-left before the box moves
            // and to top-bottom after it.
            container.SizeChanged += (sender, e) =>
            {
                control.UiAnchorStyle = UiAnchorStyle.Top | UiAnchorStyle.Left;
                control.Location = new Point(0, (container.Height - control.Height) / 2);
                control.UiAnchorStyle = UiAnchorStyle.Top | UiAnchorStyle.Bottom;
            };
            container.AddControl(control);
            return container;
        }

        /// <summary>
        /// Creates an integer box of 21 by 16 bound to the named property. Changing its value
        /// raises a navigator request whose data step is empty, so handlers learn of the edit
        /// without any move being made.
        /// </summary>
        private IUiBindableControl GetIntegerParameterTextBox(string bindField)
        {
            return GetBindableControl(DataSource, bindField, () =>
            {
                IUiBindableControl control = Factory.UserInterface.NumberBoxes.IntegerTextBox;
                control.ValueChangedEvent += (sender) => NavigatorAction(()=> { });

                control.Font = DocumentFont;
                return control;
            }, new Size(21,16),true);
        }

        /// <summary>
        /// Every navigator button is at least 32 by 32 pixels whatever size is passed in. It shows
        /// its caption only as a tooltip and runs the given action on click.
        /// </summary>
        public override IUiControl GetPictureButton(string caption, Image picture, Action action, Size size)
        {
            IUiControl button = GetUiControl(() => Factory.UserInterface.Buttons.PictureButton, size);
            button.MinimumSize = new Size(32, 32);
            button.Click += (sender, e) => {
                action();
            };
            button.ToolTipText = caption;
            button.Image = picture;
            return button;
        }

        /// <summary>
        /// Handlers receive the data step and decide how and when to run it. With no subscriber,
        /// requests go nowhere.
        /// </summary>
        public event Action<Action> NavigatorActionRequest;

        /// <summary>
        /// The event is raised before the await, so the handler is called before this method
        /// returns to its caller.
        /// </summary>
        public async void NavigatorAction(Action dataAction, bool isImage = false)
        {
            if (isNavigatorSuspended)
                return;
            NavigatorActionRequest?.Invoke(dataAction);
            await Task.CompletedTask;
        }

        private void GoToPrevious()
        {
            NavigatorAction(() => DataSource.PreviousGood());
        }


        public override void UpdateScreenElements()
        {
            base.UpdateScreenElements();
        }

        /// <summary>
        /// Reading the properties forces creation of any control not yet built. The boxes reload
        /// from their bound properties, while the totals are rewritten by hand because the labels
        /// are not bound; for example, TotalGoods = 5 gives "/5".
        /// </summary>
        public void UpdateBindings()
        {
            CurrentItemTextBox.UpdateBinding();
            CurrentPageTextBox.UpdateBinding();
            TotalPagesLabel.Text = "/" + DataSource.TotalPages.ToString();
            TotalItemsLabel.Text = "/" + DataSource.TotalGoods.ToString();
        }

        private void GoToNext()
        {
            NavigatorAction(() => DataSource.NextGood());
        }

        private void GoToLast()
        {
            NavigatorAction(() => DataSource.LastGood());
        }

        private void GoToFirst()
        {
            NavigatorAction(() => DataSource.FirstGood());
        }

        private void SetItemImage()
        {

        }
    }


    /// <summary>
    /// Lays out the navigator strip in this order: first and previous buttons, item caption, item
    /// box and total, page caption, page box and total, then next and last buttons.
    /// </summary>
    public class HxDocumentNavigatorUiModelDecriptor : UiModelDescriptor<HxDocumentNavigatorUiModelController>
    {
        public HxDocumentNavigatorUiModelDecriptor(HxDocumentNavigatorUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            Add(controller.FirstItemButton);
            Add(controller.PreviousItemButton);
            // Caption labels are made here whenever the layout is initialised, not cached by the
            // controller.
            Add(controller.GetLabelControl(Lang.GetString("ItemNo"), controller.DocumentFont.Size));
            Add(controller.CurrentItemTextBoxContainer);
            Add(controller.TotalItemsLabel);
            Add(controller.GetLabelControl(Lang.GetString("PageNo"), controller.DocumentFont.Size));
            Add(controller.CurrentPageTextBoxContainer);
            Add(controller.TotalPagesLabel);
            Add(controller.NextItemButton);
            Add(controller.LastItemButton);
        }

        /// <summary>
        /// Gives the whole strip a minimum size of 135 by 40 pixels.
        /// </summary>
        public override Fendezo.Klevas.Core.Controls.IUiControl GetControl()
        {
            var result = base.GetControl();
            result.MinimumSize = new Size(135, 40);
            return result;
        }
    }

    /// <summary>
    /// Print descriptor for Hx documents that adds no printer detail controls. It fixes the
    /// destination to an Excel export, which the user cannot change.
    /// </summary>
    public class HxPrintUiModelDescriptor : Customs.Print.MuitineDocumentPrintUiModelDescriptor
    {
        public HxPrintUiModelDescriptor(Customs.Print.PrintUiModelController controller) : base(controller)
        {
        }

        protected override void InitializePrinterDetail(UiModelDescriptor<Customs.Print.PrintUiModelController> printerDescriptor)
        {
            //базовый без нововведений
        }

        protected override GridExportType DefaultDestination => GridExportType.Excel;

        protected override bool CanChangeDefaultDestination => false;
    }

    public class HxPrintUiModellForm : Customs.Print.PrintUiModelFormBase
    {
        /// <summary>
        /// Builds the print arguments from the document, then obtains the controller through the
        /// application-wide UI factory rather than one passed in.
        /// </summary>
        public HxPrintUiModellForm(HxDocument document)
        {
            var printerDetail = HxDocumentPrintArgs.FromHx(document);
            Controller = GetController(Klevas.Core.Application.UiSystem.Instance.Factory, printerDetail);
            
        }

    }
}
