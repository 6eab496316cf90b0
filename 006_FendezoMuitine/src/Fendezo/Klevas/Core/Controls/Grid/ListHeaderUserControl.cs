using System;
using System.Linq;

namespace Fendezo.Klevas.Core.Controls.Grid
{
	/// <summary>
	/// The ribbon header of a list: a create and an actions button (clone, edit and delete first in
	/// its drop-down), and, as ToolbarControls ask, reports and exchange buttons. The buttons
	/// act on the list through the header control (GetControl) the list listens to.
	/// AdditionalRibbonInitialize runs once the buttons are made, for the list's own buttons.
	/// </summary>
	public class ListHeaderUserControl : FormHeaderUserControl
	{
		public ListHeaderUserControl(UiGridBaseContents contents)
		{
			Contents = contents;
		}

		public UiGridBaseContents Contents { get; private set; }

		public QueryToolbarControls ToolbarControls { get; set; }

		public Action<ListHeaderUserControl> AdditionalRibbonInitialize { get; set; }

		/// <summary>
		/// The strip holding the ribbon; the list listens to its events.
		/// </summary>
		public IUiGridHeaderControl HeaderControl { get; private set; }

		public IUiRibbonPanel EditPanel { get; private set; }

		public IUiRibbonButton CreateButton { get; private set; }
		public IUiRibbonButton EditButton { get; private set; }
		public IUiRibbonButton DeleteButton { get; private set; }
		public IUiRibbonButton CloneButton { get; private set; }
		public IUiRibbonButton ActionsButton { get; private set; }
		public IUiRibbonButton ReportsButton { get; private set; }
		public IUiRibbonButton ExchangeButton { get; private set; }

		public override IUiControl GetControl()
		{
			if (HeaderControl != null)
				return HeaderControl;
			HeaderControl = Factory.UserInterface.Lists.GridHeaderControl;
			HeaderControl.ToolbarControls = ToolbarControls;

			EditPanel = Factory.UserInterface.Toolbars.RibbonPanel;
			MainTab.UiPanels.Add(EditPanel);

			CreateButton = GetEditButton(null, (sender, e) => HeaderControl.PerformNewRecord(), Lang.GetString("Naujas"), Lang.GetString("Naujas"));
			// A list that makes no records of its own (a read-only register) offers no Naujas.
			if (Contents?.CanCreateNewRecord != false)
				EditPanel.UiItems.Add(CreateButton);
			EditButton = GetEditButton(null, (sender, e) => HeaderControl.PerformEditRecord(), Lang.GetString("Redaguoti"), Lang.GetString("Redaguoti"));
			EditButton.IsEnabledGetter = () => Contents?.SelectedRow != null;
			DeleteButton = GetEditButton(null, (sender, e) => HeaderControl.PerformDeleteRecord(), Lang.GetString("Pasalinti"), Lang.GetString("Pasalinti"));
			DeleteButton.IsEnabledGetter = () => Contents?.SelectedRow != null;

			ActionsButton = GetEditButton(null, null, Lang.GetString("Veiksmai"), Lang.GetString("Veiksmai"));
			ActionsButton.UiStyle = UiRibbonButtonStyle.DropDown;
			CloneButton = GetDropDownItemButton(null, (sender, e) => HeaderControl.PerformCloneRecord(), Lang.GetString("Kopijuoti"), Lang.GetString("Kopijuoti"));
			CloneButton.IsEnabledGetter = () => Contents?.SelectedRow != null;
			ActionsButton.UiDropDownItems.Add(CloneButton);
			ActionsButton.UiDropDownItems.Add(EditButton);
			ActionsButton.UiDropDownItems.Add(DeleteButton);
			EditPanel.UiItems.Add(ActionsButton);

			ReportsButton = GetEditButton(null, null, Lang.GetString("Ataskaitos"), Lang.GetString("Ataskaitos"));
			ReportsButton.UiStyle = UiRibbonButtonStyle.DropDown;
			if (Has(QueryToolbarControls.ReportButton | QueryToolbarControls.Print))
				EditPanel.UiItems.Add(ReportsButton);
			ExchangeButton = GetEditButton(null, null, Lang.GetString("Eksportas"), Lang.GetString("Eksportas"));
			ExchangeButton.UiStyle = UiRibbonButtonStyle.DropDown;
			if (Has(QueryToolbarControls.ExchangeButton))
				EditPanel.UiItems.Add(ExchangeButton);

			InitializeRibbon();
			AdditionalRibbonInitialize?.Invoke(this);

			if (Contents != null)
				Contents.SelectedRowChanged += (sender, e) => RefreshItems();
			HeaderControl.AddControl(base.GetControl());
			RefreshItems();
			return HeaderControl;
		}

		/// <summary>
		/// Adds the buttons a kind of list has besides the common ones.
		/// </summary>
		protected virtual void InitializeRibbon()
		{
		}

		protected bool Has(QueryToolbarControls controls)
		{
			return (ToolbarControls & controls) != 0;
		}

		/// <summary>
		/// Enables each button whose IsEnabledGetter says so.
		/// </summary>
		public void RefreshItems()
		{
			Ribbon.RefreshItems(item =>
			{
				if (item.IsEnabledGetter != null)
					item.Enabled = item.IsEnabledGetter();
			});
		}

		/// <summary>
		/// Loads the list's records again.
		/// </summary>
		public void RefreshListData()
		{
			HeaderControl?.PerformRefreshData();
		}
	}
}
