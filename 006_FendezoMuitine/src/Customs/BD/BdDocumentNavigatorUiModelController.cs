/*
 * Builds the navigator strip's controls for stepping through the goods and pages of a BD document,
 * and turns their events into navigation calls on the BdDocumentNavigator data source.
 * InitializeControls wraps each control in a Lazy, so a control is created only when a property or
 * the layout first reads it. Buttons, text boxes and the view-mode checkbox all route through
 * NavigatorAction. NavigatorAction runs the data change with a UI update, queues
 * NavigatorActionRequest and refreshes the bound boxes and total labels through UpdateBindings.
 * The shared isNavigatorSuspended flag lets UpdateBindingsWithoutChangeActions refresh bindings
 * while NavigatorAction ignores any calls made during that refresh.
 */
using System;
using Fendezo.Muitine.Resources;
using System.Drawing;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Controls;
namespace Fendezo.Muitine.Customs.Bd
{
	public class BdDocumentNavigatorUiModelController : MuitineDocumentUiModelController<BdDocumentNavigator>
	{
		/// <summary>
		/// While true, NavigatorAction returns at once; it is set only for the duration of
		/// UpdateBindingsWithoutChangeActions.
		/// </summary>
		bool isNavigatorSuspended = false;

		private Lazy<IUiBindableControl> currentPageTextBox;
		private Lazy<IUiBindableControl> currentItemTextBox;
		private Lazy<IUiControl> totalPagesLabel;
		private Lazy<IUiControl> totalItemsLabel;
		private Lazy<IUiControl> currentPageTextBoxContainer;
		private Lazy<IUiControl> currentItemTextBoxContainer;
		private Lazy<IUiControl> firstItemButton;
		private Lazy<IUiControl> previousItemButton;
		private Lazy<IUiControl> nextItemButton;
		private Lazy<IUiControl> lastItemButton;
		private Lazy<IUiBindableControl> bisPageViewModeCheckbox;
		/// <summary>
		/// True only while GetIntegerParameterTextBox builds its bound control, making IsReadOnly
		/// report false for that span.
		/// </summary>
		private bool fakeThatReadOnlyIsFalse = false;
		public BdDocumentNavigatorUiModelController(Factory factory, BdDocumentNavigator dataSource) : base(factory, dataSource)
		{
		}

		public BdDocumentNavigatorUiModelController()
        {
        }

		public IUiControl TotalPagesLabel
		{
			get
			{
				return this.totalPagesLabel.Value;
			}
		}

		public IUiControl TotalItemsLabel
		{
			get
			{
				return this.totalItemsLabel.Value;
			}
		}

		public IUiBindableControl CurrentPageTextBox
		{
			get
			{
				return this.currentPageTextBox.Value;
			}
		}

		public IUiBindableControl CurrentItemTextBox
		{
			get
			{
				return this.currentItemTextBox.Value;
			}
		}

		public IUiControl FirstItemButton
		{
			get
			{
				return this.firstItemButton.Value;
			}
		}

		public IUiControl PreviousItemButton
		{
			get
			{
				return this.previousItemButton.Value;
			}
		}

		public IUiControl NextItemButton
		{
			get
			{
				return this.nextItemButton.Value;
			}
		}

		public IUiControl LastItemButton
		{
			get
			{
				return this.lastItemButton.Value;
			}
		}
		public IUiBindableControl BisPageViewModeCheckbox
		{
			get
			{
				return this.bisPageViewModeCheckbox.Value;
			}
		}
		public IUiControl CurrentPageTextBoxContainer
		{
			get { return currentPageTextBoxContainer.Value; }
		}

		public IUiControl CurrentItemTextBoxContainer
		{
			get { return currentItemTextBoxContainer.Value; }
		}



		protected override void InitializeControls()
		{
			base.InitializeControls();
			// The totals are read when the label is first created; UpdateBindings rewrites the
			// text later, for example "/12" when there are 12 goods.
			totalPagesLabel = new Lazy<IUiControl>(() => GetLabelControl("/" + DataSource.TotalPages, DocumentFont.Size));
			totalItemsLabel = new Lazy<IUiControl>(() => GetLabelControl("/" + DataSource.TotalGoods, DocumentFont.Size));
			// The containers read the text boxes through a getter, so a text box is created
			// together with its container; both Lazy fields are assigned before any Value can be
			// read.
			currentPageTextBoxContainer = new Lazy<IUiControl>(() => GetIntegerParameterTextBoxContainer(() => CurrentPageTextBox));
			currentItemTextBoxContainer = new Lazy<IUiControl>(() => GetIntegerParameterTextBoxContainer(() => CurrentItemTextBox));
			// Only the page box passes resetFocusGood, so a page change clears OneTimeFocusGood
			// while an item change leaves it.
			currentPageTextBox = new Lazy<IUiBindableControl>(() => GetIntegerParameterTextBox(nameof(BdDocumentNavigator.BisPageIndex), true));
			currentItemTextBox = new Lazy<IUiBindableControl>(() => GetIntegerParameterTextBox(nameof(BdDocumentNavigator.BisGoodIndex)));
			firstItemButton = new Lazy<IUiControl>(() => GetPictureButton(Lang.GetString("GoToFirstItem"), BitmapResources.DataContainer_FastMovePreviousHS, GoToFirst, new Size(32, 32)));
			previousItemButton = new Lazy<IUiControl>(() => GetPictureButton(Lang.GetString("GoToPreviousItem"), BitmapResources.DataContainer_MovePreviousHS, GoToPrevious, new Size(32, 32)));
			nextItemButton = new Lazy<IUiControl>(() => GetPictureButton(Lang.GetString("GoToNextItem"), BitmapResources.DataContainer_MoveNextHS, GoToNext, new Size(32, 32)));
			lastItemButton = new Lazy<IUiControl>(() => GetPictureButton(Lang.GetString("GoToLastItem"), BitmapResources.DataContainer_FastMoveNextHS, GoToLast, new Size(32, 32)));
			// The checkbox is bound to IsOneItemMode and its change handler runs an empty data
			// action with isImage true. Its only effect is the UI-update path: it raises
			// NavigatorActionRequest and recolours the checkbox, light gray in one-item mode and
			// white otherwise.
			bisPageViewModeCheckbox = new Lazy<IUiBindableControl>(() => GetBindableControl(DataSource, nameof(BdDocumentNavigator.IsOneItemMode), () =>
			{
				var control = Factory.UserInterface.CheckBoxes.ButtonCheckBox;
				control.Image = BitmapResources.table;
				control.ValueChangedEvent += value => NavigatorAction(() =>
				{
				}, true);
				control.ToolTipText = Lang.GetString("PrekiuRodymoRezimas");
				control.Font = DocumentFont;
				control.UiMargin = new UiPadding(4);
				return control;
			}, new Size(32, 32)));
		}

		/// <summary>
		/// The panel keeps a fixed size equal to the box and re-centres it vertically on every
		/// resize. For example, a panel 40 high with a box 16 high puts the box at y 12.
		/// </summary>
		IUiControl GetIntegerParameterTextBoxContainer(Func<IUiBindableControl> controlGetter)
		{
			var container = Factory.UserInterface.Containers.Panel;
			container.UiDockStyle = UiDockStyle.Bottom;
			var control = controlGetter();
			container.AutoSize = false;
			container.Size = control.Size;
			container.SizeChanged += (sender, e) =>
			{
				control.UiAnchorStyle = UiAnchorStyle.Left | UiAnchorStyle.Right;
				control.Location = new Point(0, (container.Height - control.Height) / 2);
				control.UiAnchorStyle = UiAnchorStyle.Left | UiAnchorStyle.Top;
			};
			container.AddControl(control);
			return container;
		}
		/// <summary>
		/// Reports false whenever the flag is set, whatever the base says; otherwise the base value
		/// passes through.
		/// </summary>
		public override bool IsReadOnly { get => !fakeThatReadOnlyIsFalse && base.IsReadOnly; }

		IUiBindableControl GetIntegerParameterTextBox(string bindField, bool resetFocusGood = false)
		{
			fakeThatReadOnlyIsFalse = true;
			var control = GetBindableControl(DataSource, bindField, () =>
			{
				var textBox = Factory.UserInterface.NumberBoxes.IntegerTextBox;
				textBox.ValueChangedEvent += value => NavigatorAction(() =>
				{
					if (resetFocusGood)
						DataSource.OneTimeFocusGood = null;
				});
				textBox.Font = DocumentFont;
				return textBox;
			}, new Size(30, 16));
			fakeThatReadOnlyIsFalse = false;
			return control;
		}

		/// <summary>
		/// Clicks call the given action directly; the button never shrinks below 32x32, whatever
		/// size is passed.
		/// </summary>
		public override IUiControl GetPictureButton(string caption, Image picture, Action action, Size size)
		{
			var button = GetUiControl(() => Factory.UserInterface.Buttons.PictureButton, size);
			button.MinimumSize = new Size(32, 32);
			button.Click += (sender, e) => { action(); };
			button.ToolTipText = caption;
			button.Image = picture;

			return button;
		}

		/// <summary>
		/// Does nothing while suspended. Otherwise the data action runs first, then
		/// NavigatorActionRequest is handed to UiSystem.StartNew, and the bindings are refreshed,
		/// passing isImage on so the checkbox colour is updated only when asked.
		/// </summary>
		public void NavigatorAction(Action dataAction, bool isImage = false)
        {
			if (isNavigatorSuspended) return;
			Factory.ExecuteActionWithUiUpdate(dataAction, () =>
			{
			}, () =>
			{
				if (NavigatorActionRequest != null)
					UiSystem.StartNew(() => NavigatorActionRequest(this, EventArgs.Empty));
				UpdateBindings(isImage);
			});
		}

		public event EventHandler NavigatorActionRequest;

		private void GoToPrevious()
		{
			NavigatorAction(() => DataSource.PreviousGood(), false);
		}

		/// <summary>
		/// The finally block clears the suspension even if UpdateBindings throws, so later
		/// navigation is not left blocked.
		/// </summary>
		internal void UpdateBindingsWithoutChangeActions()
		{
			try
			{
				isNavigatorSuspended = true;
				UpdateBindings(false);
			}
			finally
			{
				isNavigatorSuspended = false;
			}
		}

		public override void UpdateScreenElements()
		{
			base.UpdateScreenElements();
			// This resets the checkbox to white in every mode; only an UpdateBindings call with
			// isImage true restores the gray for one-item mode.
			BisPageViewModeCheckbox.BackColor = Color.White;
		}

		/// <summary>
		/// Text boxes re-read their bound indexes, and the totals are rewritten in the same "/N"
		/// form as at creation.
		/// </summary>
		internal void UpdateBindings(bool isImage = false)
		{
			CurrentItemTextBox.UpdateBinding();
			CurrentPageTextBox.UpdateBinding();
			TotalPagesLabel.Text = "/" + DataSource.TotalPages;
			TotalItemsLabel.Text = "/" + DataSource.TotalGoods;
			if (isImage)
			{ 
				  if (!DataSource.IsOneItemMode)
						BisPageViewModeCheckbox.BackColor = Color.White;
				  else
						BisPageViewModeCheckbox.BackColor = Color.LightGray;
				isImage = false;
			}
		}

		private void GoToNext()
		{
			NavigatorAction(() => DataSource.NextGood(), false);
		}

		private void GoToLast()
		{
			// OneTimeFocusGood is cleared outside NavigatorAction, so it is cleared even while the
			// navigator is suspended.
			DataSource.OneTimeFocusGood = null;
			NavigatorAction(() => DataSource.LastGood(), false);
		}

		private void GoToFirst()
		{
			NavigatorAction(() => DataSource.FirstGood(), false);
		}

		private void SetItemImage()
		{
		}
	}
}
