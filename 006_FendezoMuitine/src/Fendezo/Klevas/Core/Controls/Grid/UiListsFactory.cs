namespace Fendezo.Klevas.Core.Controls.Grid
{
	/// <summary>
	/// The list controls; every property returns a new control.
	/// </summary>
	public class UiListsFactory
	{
		public UiListsFactory(Factory factory)
		{
			Factory = factory;
		}

		public Factory Factory { get; private set; }

		/// <summary>
		/// A list whose editable columns are edited in their cells.
		/// </summary>
		public IUiList EditableList
		{
			get { return new UiGridList(); }
		}

		/// <summary>
		/// A list edited in place: each row shows its record's edit form.
		/// </summary>
		public IUiList DirectEditList
		{
			get
			{
				UiGridList list = new UiGridList { ShowsItemForms = true };
				list.Control.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
				return list;
			}
		}

		public IUiGridHeaderControl GridHeaderControl
		{
			get { return new UiGridHeaderStrip(); }
		}

		public IUiGridHeaderControl GridFooterControl
		{
			get { return new UiGridHeaderStrip(true) { ToolbarControls = QueryToolbarControls.Refresh }; }
		}

		/// <summary>
		/// A footer without the query's buttons.
		/// </summary>
		public IUiGridHeaderControl GridWithoutQueryFooterControl
		{
			get { return new UiGridHeaderStrip(true); }
		}

		public IUiDataLoader QuickSearch
		{
			get { return new UiQuickSearchBox(); }
		}

		public IUiButtonContainerControl GridButtonsContainerCell
		{
			get { return new UiGridButtonsCell(); }
		}
	}
}
