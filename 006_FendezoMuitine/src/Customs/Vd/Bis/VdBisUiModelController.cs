/*
 * Runs one page of item fields for a document, backed by a VdbisMifGroup data row.
 * InitializeControls registers a lazy factory for each text box, navigation button and the
 * picture, so a control is built only when its public property is first read. UpdateBindings moves
 * the controller to another group and rebinds every box. The four buttons call navigation methods
 * on MainController, which also holds the CurrentItem and CurrentPage that SetItemImage reads and
 * writes. InitializeControls must have run, and MainController must be set, before these
 * properties are used.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;
using System;
using System.Drawing;

namespace Fendezo.Muitine.Customs.Vd.Bis
{
	public class VdBisUiModelController : MuitineDocumentUiModelController<Fendezo.Muitine.Customs.BD.Goods.vdbis.VdbisMifGroup>
	{
		/// <summary>
		/// Each of these fields stays null until InitializeControls assigns it, so reading the
		/// matching property earlier fails on the null field rather than building a control.
		/// </summary>
		private Lazy<IUiControl> firstItemButton;
		private Lazy<IUiControl> previousItemButton;
		private Lazy<IUiControl> nextItemButton;
		private Lazy<IUiControl> lastItemButton;
		private Lazy<IUiPictureControl> pictureControl;
		private Lazy<VdBisMapInputControls<Fendezo.Muitine.Customs.BD.Goods.vdbis.VdbisMifGroup>> vdbismapControls;
		private Lazy<IUiBindableControl> v11AVTextBox;
		private Lazy<IUiBindableControl> v321TextBox;
		private Lazy<IUiBindableControl> v11BLTextBox;
		private Lazy<IUiBindableControl> v11AVKTextBox;
		private Lazy<IUiBindableControl> v11AKUTextBox;
		private Lazy<IUiBindableControl> v11AKIETextBox;
		private Lazy<IUiBindableControl> v12LTextBox;
		private Lazy<IUiBindableControl> v13ALTextBox;
		private Lazy<IUiBindableControl> v13BLTextBox;
		private Lazy<IUiBindableControl> v13CLTextBox;
		private Lazy<IUiBindableControl> v14ALTextBox;
		private Lazy<IUiBindableControl> v14BLTextBox;
		private Lazy<IUiBindableControl> v14CLTextBox;
		private Lazy<IUiBindableControl> v14DLTextBox;
		private Lazy<IUiBindableControl> v15LTextBox;
		private Lazy<IUiBindableControl> v16LTextBox;
		private Lazy<IUiBindableControl> v17ALTextBox;
		private Lazy<IUiBindableControl> v17BLTextBox;
		private Lazy<IUiBindableControl> v17CLTextBox;
		private Lazy<IUiBindableControl> v18LTextBox;
		private Lazy<IUiBindableControl> v19LTextBox;
		private Lazy<IUiBindableControl> v20LTextBox;
		private Lazy<IUiBindableControl> v21LTextBox;
		private Lazy<IUiBindableControl> v22LTextBox;
		private Lazy<IUiBindableControl> v23LTextBox;
		private Lazy<IUiBindableControl> v24LTextBox;
		private Lazy<IUiBindableControl> v17IKITextBox;
		private Lazy<IUiBindableControl> v19IKITextBox;
		private Lazy<IUiBindableControl> v21KITTextBox;
		/// <summary>
		/// Supplies the navigation methods used by the four buttons and the CurrentItem,
		/// CurrentGoodSeries and CurrentPage state shared with SetItemImage and the bound
		/// item-number boxes.
		/// </summary>
		private VdBisDocumentUiModelController mainController;

		public VdBisMapInputControls<Fendezo.Muitine.Customs.BD.Goods.vdbis.VdbisMifGroup> VdbismapControls => vdbismapControls.Value;
		public IUiBindableControl V11AVTextBox => v11AVTextBox.Value;
		public IUiBindableControl V321TextBox => v321TextBox.Value;
		public IUiBindableControl V11BLTextBox => v11BLTextBox.Value;
		public IUiBindableControl V11AVKTextBox => v11AVKTextBox.Value;
		public IUiBindableControl V11AKUTextBox => v11AKUTextBox.Value;
		public IUiBindableControl V11AKIETextBox => v11AKIETextBox.Value;
		public IUiBindableControl V12LTextBox => v12LTextBox.Value;
		public IUiBindableControl V13ALTextBox => v13ALTextBox.Value;
		public IUiBindableControl V13BLTextBox => v13BLTextBox.Value;
		public IUiBindableControl V13CLTextBox => v13CLTextBox.Value;
		public IUiBindableControl V14ALTextBox => v14ALTextBox.Value;
		public IUiBindableControl V14BLTextBox => v14BLTextBox.Value;
		public IUiBindableControl V14CLTextBox => v14CLTextBox.Value;
		public IUiBindableControl V14DLTextBox => v14DLTextBox.Value;
		public IUiBindableControl V15LTextBox => v15LTextBox.Value;
		public IUiBindableControl V16LTextBox => v16LTextBox.Value;
		public IUiBindableControl V17ALTextBox => v17ALTextBox.Value;
		public IUiBindableControl V17BLTextBox => v17BLTextBox.Value;
		public IUiBindableControl V17CLTextBox => v17CLTextBox.Value;
		public IUiBindableControl V18LTextBox => v18LTextBox.Value;
		public IUiBindableControl V19LTextBox => v19LTextBox.Value;
		public IUiBindableControl V20LTextBox => v20LTextBox.Value;
		public IUiBindableControl V21LTextBox => v21LTextBox.Value;
		public IUiBindableControl V22LTextBox => v22LTextBox.Value;
		public IUiBindableControl V23LTextBox => v23LTextBox.Value;
		public IUiBindableControl V24LTextBox => v24LTextBox.Value;
		public IUiBindableControl V17IKITextBox => v17IKITextBox.Value;
		public IUiBindableControl V19IKITextBox => v19IKITextBox.Value;
		public IUiBindableControl V21KITTextBox => v21KITTextBox.Value;

		public IUiControl FirstItemButton => firstItemButton.Value;

		public IUiControl PreviousItemButton => previousItemButton.Value;

		public IUiControl NextItemButton => nextItemButton.Value;

		public IUiControl LastItemButton => lastItemButton.Value;

		public IUiPictureControl PictureControl => pictureControl.Value;

		public VdBisDocumentUiModelController MainController
		{
			get => mainController;
			set => mainController = value;
		}
		/// <summary>
		/// Calls the base first, then only registers factories; no control is created here.
		/// </summary>
		protected override void InitializeControls()
		{
			base.InitializeControls();
			var bd = dataSource.Document as BD.BDDocument;
			// The document is read once here and captured, so the map controls are built from this
			// document's VdBisMap even if UpdateBindings later switches the group.
			vdbismapControls = new Lazy<VdBisMapInputControls<Fendezo.Muitine.Customs.BD.Goods.vdbis.VdbisMifGroup>>(() => new VdBisMapInputControls<Fendezo.Muitine.Customs.BD.Goods.vdbis.VdbisMifGroup>(bd.VDHeader.VdBisMap, this));
			v11AVTextBox = new Lazy<IUiBindableControl>(() =>
			{
				// V11AV is disabled and the binding is refreshed so the new control reflects the
				// change; UpdateBindings repeats the disabling for each new group.
				var control = GetDocumentNumberTextBox(dataSource.V11AV);
				dataSource.V11AV.IsEnabled = false;
				control.UpdateBinding();
				return control;
			});
			v321TextBox = new Lazy<IUiBindableControl>(() =>
			{
				// GoodSeries is also disabled, but no UpdateBinding call follows here.
				var control = GetDocumentTextBox(dataSource.GoodSeries);
				dataSource.GoodSeries.IsEnabled = false;
				return control;
			});
			v11BLTextBox = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(dataSource.V11.V11BL));
			v11AVKTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.V11.V11AVK));
			v11AKIETextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.V11.V11AKIE));
			v11AKUTextBox = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(dataSource.V11.V11AKU));
			v12LTextBox = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(dataSource.V12_L));
			// Each button is 25 by 25, with text looked up by key and an arrow bitmap.
			// MainController is read inside the factory, so it is dereferenced only when the
			// button is first requested and must be non-null by then. The delegate stays tied to
			// that controller instance even if MainController is replaced later.
			firstItemButton = new Lazy<IUiControl>(() => GetPictureButton(Lang.GetString("GoToFirstItem"), Resources.BitmapResources.tparrow.ToBitmap(), MainController.GoToFirst, new Size (25,25)));
			previousItemButton = new Lazy<IUiControl>(() => GetPictureButton(Lang.GetString("GoToPreviousItem"), Resources.BitmapResources.uparrow.ToBitmap(), MainController.GoToPrevious, new Size(25, 25)));
			nextItemButton = new Lazy<IUiControl>(() => GetPictureButton(Lang.GetString("GoToNextItem"), Resources.BitmapResources.dnarrow.ToBitmap(), MainController.GoToNext, new Size(25, 25)));
			lastItemButton = new Lazy<IUiControl>(() => GetPictureButton(Lang.GetString("GoToLastItem"), Resources.BitmapResources.btarrow.ToBitmap(), MainController.GoToLast, new Size(25, 25)));
			// Starts with vd1, the same image SetItemImage picks for item 1.
			pictureControl = new Lazy<IUiPictureControl>(() => GetPictureContainer(Resources.BitmapResources.vd1));
			v13ALTextBox = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(dataSource.V13.V13AL));
			v13BLTextBox = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(dataSource.V13.V13BL));
			v13CLTextBox = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(dataSource.V13.V13CL));
			v14ALTextBox = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(dataSource.V14.V14AL));
			v14BLTextBox = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(dataSource.V14.V14BL));
			v14CLTextBox = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(dataSource.V14.V14CL));
			v14DLTextBox = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(dataSource.V14.V14DL));
			v15LTextBox = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(dataSource.V15.V15_L));
			v16LTextBox = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(dataSource.V16.V16_L));
			v17ALTextBox = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(dataSource.V17.V17AL));
			v17BLTextBox = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(dataSource.V17.V17BL));
			v17CLTextBox = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(dataSource.V17.V17CL));
			v18LTextBox = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(dataSource.V18_L));
			v19LTextBox = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(dataSource.V19.V19_L));
			v20LTextBox = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(dataSource.V20.V20_L));
			v21LTextBox = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(dataSource.V21.V21_L));
			v22LTextBox= new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(dataSource.V22.V22_L));
			v23LTextBox = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(dataSource.V23_L));
			v24LTextBox = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(dataSource.V24_L));
			v17IKITextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.V17IKI));
			v19IKITextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.V19IKI));
			v21KITTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.V21KIT));

		}

		/// <summary>
		/// The base receives the factory and data row before the main controller is stored. This
		/// order is harmless for the buttons because their factories run later, on first access.
		/// </summary>
		public VdBisUiModelController(Factory factory, IOrmDataRow dataSource,VdBisDocumentUiModelController mainController) : base(factory, dataSource)
		{
			MainController = mainController;
		}

		/// <summary>
		/// Leaves MainController null, so the navigation buttons and SetItemImage can't be used
		/// until it is assigned.
		/// </summary>
		public VdBisUiModelController()
		{
		}

		/// <summary>
		/// Switches the controller to another group and rebinds every box to that group's fields.
		/// Reading each property here creates any control not yet built. Each nameof yields only
		/// the string "Value", so every binding targets the Value property of the field object
		/// passed in.
		/// </summary>
		public void UpdateBindings(Fendezo.Muitine.Customs.BD.Goods.vdbis.VdbisMifGroup newMap)
		{
			// The group must be assigned first because every following line reads its fields
			// through dataSource.
			dataSource = newMap;
			// The disabled flags belong to the new group's own fields, so they are set again for
			// each group.
			dataSource.V11AV.IsEnabled = false;
			dataSource.GoodSeries.IsEnabled = false;
			V11AVTextBox.SetBinding(dataSource.V11AV, nameof(dataSource.V11AV.Value));
			V321TextBox.SetBinding(dataSource.GoodSeries, nameof(dataSource.GoodSeries.Value));
			V11BLTextBox.SetBinding(dataSource.V11.V11BL, nameof(dataSource.V11.V11BL.Value));
			V11AVKTextBox.SetBinding(dataSource.V11.V11AVK, nameof (dataSource.V11.V11AVK.Value));
			V11AKIETextBox.SetBinding(dataSource.V11.V11AKIE, nameof(dataSource.V11.V11AKIE.Value));
			V11AKUTextBox.SetBinding(dataSource.V11.V11AKU, nameof(dataSource.V11.V11AKU.Value));
			V12LTextBox.SetBinding(dataSource.V12_L,nameof(dataSource.V12_L.Value));
			// These header values are copied once as text rather than bound, so they show the
			// values at the time of this call. For example, a V10A1 value of 7 makes
			// SkaiciusTextBox read "/ 7".
			VdbismapControls.VdBisNoTextBox.Text = dataSource.Bd.VDHeader.VdBisNo.Value.ToString();
			VdbismapControls.LblPuseTextBox.Text = dataSource.Bd.VDHeader.LblPuse;
			VdbismapControls.SkaiciusTextBox.Text = ("/ " + dataSource.Bd.VDHeader.V10A1.Value.ToString());
			((IUiBindableControl)VdbismapControls.VdPrekNoTextBox).SetBinding(MainController, "CurrentItem");
			((IUiBindableControl)VdbismapControls.BdPrekNoTextBox).SetBinding(MainController, "CurrentGoodSeries");
			// D05 is copied the same way, for example 12 gives "/ 12". Just before this, the two
			// item-number boxes are bound to MainController's CurrentItem and CurrentGoodSeries
			// rather than to the group, so they follow navigation.
			VdbismapControls.D5TextBox.Text = "/ " + dataSource.Bd.Header.D05.Value.ToString();
			// newMap is the same object as dataSource after the assignment above, so these
			// bindings match the others.
			V13ALTextBox.SetBinding(newMap.V13.V13AL, nameof (dataSource.V13.V13AL.Value));
			V13BLTextBox.SetBinding(newMap.V13.V13BL, nameof (dataSource.V13.V13BL.Value));
			V13CLTextBox.SetBinding(newMap.V13.V13CL, nameof (dataSource.V13.V13CL.Value));
			V14ALTextBox.SetBinding(newMap.V14.V14AL, nameof (dataSource.V14.V14AL.Value));
			V14BLTextBox.SetBinding(newMap.V14.V14BL, nameof (dataSource.V14.V14BL.Value));
			V14CLTextBox.SetBinding(newMap.V14.V14CL, nameof (dataSource.V14.V14CL.Value));
			V14DLTextBox.SetBinding(dataSource.V14.V14DL, nameof (dataSource.V14.V14DL.Value));
			V15LTextBox.SetBinding(dataSource.V15.V15_L,nameof(dataSource.V15.V15_L.Value));
			V16LTextBox.SetBinding(dataSource.V16.V16_L,nameof(dataSource.V16.V16_L.Value));
			V17ALTextBox.SetBinding(dataSource.V17.V17AL, nameof(dataSource.V17.V17AL.Value));
			V17BLTextBox.SetBinding(dataSource.V17.V17BL,nameof(dataSource.V17.V17BL.Value));
			V17CLTextBox.SetBinding(dataSource.V17.V17CL,nameof(dataSource.V17.V17CL.Value));
			V18LTextBox.SetBinding(dataSource.V18_L,nameof(dataSource.V18_L.Value));
			V19LTextBox.SetBinding(dataSource.V19.V19_L,nameof(dataSource.V19.V19_L.Value));
			V20LTextBox.SetBinding(dataSource.V20.V20_L,nameof (dataSource.V20.V20_L.Value));
			V21LTextBox.SetBinding(dataSource.V21.V21_L, nameof(dataSource.V21.V21_L.Value));
			V22LTextBox.SetBinding(dataSource.V22.V22_L,nameof(dataSource.V22.V22_L.Value));
			V23LTextBox.SetBinding(dataSource.V23_L,nameof(dataSource.V23_L.Value));
			V24LTextBox.SetBinding(dataSource.V24_L, nameof(dataSource.V24_L.Value));
			V17IKITextBox.SetBinding(dataSource.V17IKI,nameof (dataSource.V17IKI.Value));
			V19IKITextBox.SetBinding(dataSource.V19IKI, nameof(dataSource.V19IKI.Value));
			V21KITTextBox.SetBinding(dataSource.V21KIT,nameof (dataSource.V21KIT.Value));
		}

		/// <summary>
		/// Sets MainController's CurrentPage from its CurrentItem, then picks one of three images
		/// for the item's position on its page.
		/// </summary>
		public void SetItemImage()
		{
			// The page is the ceiling of CurrentItem / 3. Items 1, 2, 3, 4 and 5 give pages 1, 1, 1,
			// 2 and 2.
			MainController.CurrentPage = Convert.ToInt32(Math.Ceiling((decimal)MainController.CurrentItem / 3));

			// Item 0 or any negative item gives page 0 or lower, so the page is
			// clamped to 1.
			if (MainController.CurrentPage < 1)
				MainController.CurrentPage = 1;

			// The remainder selects the image: item 4 gives 1 and vd1, item 5 gives 2 and vd2, and
			// item 6 gives 0 and vd3. Item 0 also gives vd3. A negative item such as -1 gives a
			// remainder of -1, which matches no branch, so the image is left as it was.
			if (MainController.CurrentItem % 3 == 1)
				PictureControl.Image = Resources.BitmapResources.vd1;
			else if (MainController.CurrentItem % 3 == 2)
				PictureControl.Image = Resources.BitmapResources.vd2;
			else if (MainController.CurrentItem % 3 == 0)
				PictureControl.Image = Resources.BitmapResources.vd3;
		}
	}
}
