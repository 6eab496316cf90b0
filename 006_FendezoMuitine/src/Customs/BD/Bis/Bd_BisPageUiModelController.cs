/*
 * Manages one goods page: the page controller holds up to six goods controllers, and the
 * descriptor stacks one container per controller. One controller is created in single-item mode
 * and three otherwise; the header's goods-per-page count of 5 or 6 adds more. OnBisPageChange
 * rebinds the existing controllers to the goods of the current page and substitutes a non-editable
 * EmptyBDGood where a good is missing. The descriptor then hides every container bound to an empty
 * good. Item-entry and state-change events from each goods controller are forwarded through the
 * page controller.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.BD.TemporaryData;
using Fendezo.Muitine.Customs.Bd.Taxes;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Fendezo.Muitine.Customs.Bd.Bis
{
    public class BisPageUiModelController : MuitineDocumentUiModelController<BdDocumentNavigator>
    {
        public BisPageUiModelController()
        { }

        public BisPageUiModelController(Factory factory, BdDocumentNavigator dataSource) : base(factory, dataSource)
        {
        }

        private BisDocument bisDocument => DataSource.BisDocument;

        public BdBisGoodUiModelController FirstController { get; private set; }

        public BdBisGoodUiModelController SecondController { get; private set; }

        public BdBisGoodUiModelController ThirdController { get; private set; }

        public BdBisGoodUiModelController FourthController { get; private set; }

        public BdBisGoodUiModelController FifthController { get; private set; }

        public BdBisGoodUiModelController SixthController { get; private set; }

        protected override void InitializeControls()
        {
            base.InitializeControls();
            // All slots are reset before building, so slots the current mode does not fill stay
            // null and are skipped by updates and by the descriptor.
            FirstController = null;
            SecondController = null;
            ThirdController = null;
            FourthController = null;
            FifthController = null;
            SixthController = null;
            if (dataSource.IsOneItemMode)
                FirstController = GetGoodController(dataSource?.BisGood);
            else
            {
                FirstController = GetGoodController(dataSource?.BisDocument?.FirstGood);
                SecondController = GetGoodController(dataSource?.BisDocument?.SecondGood);
                ThirdController = GetGoodController(dataSource?.BisDocument?.ThirdGood);
                // A count of 5 adds the fourth and fifth controllers and 6 also adds the sixth;
                // any other value keeps three.
                if (DataSource.Bd.Header.GoodsCountInBisPage == 5)
                {   
                    FourthController = GetGoodController(dataSource?.BisDocument?.FourthGood);
                    FifthController = GetGoodController(dataSource?.BisDocument?.FifthGood);
                }
                else if (DataSource.Bd.Header.GoodsCountInBisPage == 6)
                {   
                    FourthController = GetGoodController(dataSource?.BisDocument?.FourthGood);
                    FifthController = GetGoodController(dataSource?.BisDocument?.FifthGood);
                    SixthController = GetGoodController(dataSource?.BisDocument?.SixthGood);
                }
            }
        }

        public void OnBisPageChange()
        {
            // The current flag is remembered, with true used when there is no document, so the
            // finally block can restore it.
            var isValidation = DataSource?.Bd?.IsValidationMode ?? true;
            try
            {
                if (DataSource?.Bd != null)
                    DataSource.Bd.IsValidationMode = false;

                if (dataSource.IsOneItemMode)
                {
                    FirstController?.ChangeDataSource(GetGoodDataSource(dataSource?.BisGood));
                    // In single-item mode, any other slot that exists is given an empty good; null
                    // slots are skipped by the null-conditional call.
                    SecondController?.ChangeDataSource(GetGoodDataSource(null));
                    ThirdController?.ChangeDataSource(GetGoodDataSource(null));

                    FourthController?.ChangeDataSource(GetGoodDataSource(null));
                    FifthController?.ChangeDataSource(GetGoodDataSource(null));
                    SixthController?.ChangeDataSource(GetGoodDataSource(null));
                }
                else
                {
                    FirstController?.ChangeDataSource(GetGoodDataSource(dataSource?.BisDocument?.FirstGood));
                    SecondController?.ChangeDataSource(GetGoodDataSource(dataSource?.BisDocument?.SecondGood));
                    ThirdController?.ChangeDataSource(GetGoodDataSource(dataSource?.BisDocument?.ThirdGood));

                    // Slots not created for this goods count are null and skipped. Existing slots
                    // whose good is missing receive an EmptyBDGood.
                    FourthController?.ChangeDataSource(GetGoodDataSource(dataSource?.BisDocument?.FourthGood));
                    FifthController?.ChangeDataSource(GetGoodDataSource(dataSource?.BisDocument?.FifthGood));
                    SixthController?.ChangeDataSource(GetGoodDataSource(dataSource?.BisDocument?.SixthGood));
                }
            }
            finally
            {
                if (DataSource?.Bd?.IsValidationMode != null)
                    DataSource.Bd.IsValidationMode = isValidation;
            }
        }

        /// <summary>
        /// A missing good becomes a new EmptyBDGood for the current document, so a controller
        /// always gets a data row; the descriptor hides containers that show one.
        /// </summary>
        private BDGood GetGoodDataSource(BDGood good) =>
            good ?? new EmptyBDGood(DataSource.Bd);

        private BdBisGoodUiModelController GetGoodController(BDGood good)
        {
            var controller = new BdBisGoodUiModelController(Factory, GetGoodDataSource(good));
            // Entry events are re-raised through GoodItemEntered with the goods controller as
            // sender, and state changes reach OnDocumentStateChanged the same way.
            controller.GoodItemEntered += OnGoodItemEnter;
            controller.DocumentStateChanged += (object sender, EventArgs e) => OnDocumentStateChanged(sender);
            return controller;
        }

        public event EventHandler GoodItemEntered;

        protected void OnGoodItemEnter(object sender, EventArgs e)
        {
            GoodItemEntered?.Invoke(sender, e);
        }

        public override void UpdateScreenElements()
        {
            base.UpdateScreenElements();
            UpdateContainer(FirstController);
            UpdateContainer(SecondController);
            UpdateContainer(ThirdController);
            UpdateContainer(FourthController);
            UpdateContainer(FifthController);
            UpdateContainer(SixthController);
        }

        private void UpdateContainer(BdBisGoodUiModelController controller)
        {
            if (controller == null)
                return;
            controller.UpdateScreenElements();
        }
    }

    public class BisPageUiModelDescriptor : MuitineDocumentUiModelDescriptor<BisPageUiModelController>
    {
        /// <summary>
        /// Supplied by the caller to build the container for each goods controller.
        /// </summary>
        private readonly Func<BdBisGoodUiModelController, IUiContainer> goodContainerGetter;
        /// <summary>
        /// The top-left point for the next container. After the last one is added, its Y is the
        /// stack height that GetControl uses.
        /// </summary>
        private Point currentLocation = new Point(0, 0);
        private List<IUiContainer> goodsContainers = new List<IUiContainer>();

        public BisPageUiModelDescriptor()
        { }

        public BisPageUiModelDescriptor(BisPageUiModelController controller,
            Func<BdBisGoodUiModelController, IUiContainer> goodContainerGetter) : base(controller)
        { 
            this.goodContainerGetter = goodContainerGetter;
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            AddGoodContainer(controller.FirstController);
            AddGoodContainer(controller.SecondController);
            AddGoodContainer(controller.ThirdController);
            AddGoodContainer(controller.FourthController);
            AddGoodContainer(controller.FifthController);
            AddGoodContainer(controller.SixthController);
        }

        private void AddGoodContainer(BdBisGoodUiModelController controller)
        {
            if (controller == null)
                return;
            var container = goodContainerGetter.Invoke(controller);
            Add(container, currentLocation);
            goodsContainers.Add(container);
            // The next container starts 10 pixels below the one just added; a container ending at
            // y 180 puts the next at y 190.
            if (LastAddedControl != null)
                currentLocation = new Point(0, LastAddedControl.Bottom + 10);
        }

        public void UpdateScreenElements()
        {
            controller.UpdateScreenElements();
            foreach (var container in goodsContainers)
            {
                // Visibility depends only on the row type: containers bound to an EmptyBDGood are
                // hidden and all others are shown.
                var good = (container.Model as AbstractBisGoodUiModelDescriptor)?.Controller?.OrmDataRow as BDGood;
                if (good is EmptyBDGood)
                    container.Visible = false;
                else
                    container.Visible = true;
            }
        }

        public IUiContainer GetGoodContainer(BDGood good)
        {
            // Returns the first container whose good has the same D321 value, or null if none
            // matches. The argument's D321 is read directly, so the good passed in must be
            // non-null.
            return goodsContainers.FirstOrDefault(item =>
                ((item.Model as AbstractBisGoodUiModelDescriptor)?.Controller?.OrmDataRow as BDGood)?.D321?.Value == good.D321.Value);
        }

        public override IUiControl GetControl()
        {
            var result = base.GetControl() as IUiContainer;
            // Width is kept and height becomes the bottom of the last container plus the 10-pixel
            // gap.
            result.Size = new Size(result.Size.Width, currentLocation.Y);
            UpdateScreenElements();
            return result;
        }

        internal void ChangeDataSource()
        {
            // Controllers are rebound first so that the visibility pass sees the new goods.
            controller.OnBisPageChange();
            UpdateScreenElements();
        }
    }

    /// <summary>
    /// A placeholder good for empty slots that cannot be edited and carries the header's D07 value.
    /// </summary>
    class EmptyBDGood : BDGood
    {
        public EmptyBDGood()
        { }

        public EmptyBDGood(IDocument parentDocument) : base(parentDocument)
        {
            // Falls back to an empty string when the header or its D07 value is missing.
            D07.Value = Bd?.Header?.D07?.D07?.Value ?? "";
        }

        public override bool IsEditable => false;
    }
}
