using System;
using System.Drawing;
using Fendezo.Klevas.Core.Controls.Grid;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A list column defined in code by a list descriptor.
	/// </summary>
	public class UiListColumn : IUiListColumn
	{
		/// <summary>
		/// isReadOnly makes no column read only: the descriptors that pass it set IsReadOnly and IsEditable
		/// themselves beside it (box 44's seals pass true for their editable cells).
		/// </summary>
		public UiListColumn(string caption, string dataSource, QueryFieldType fieldType = QueryFieldType.String, int width = 100, bool isReadOnly = false,
			IUiBindableControl viewControl = null, Func<UiGridCell, IUiBindableControl> editControlGetter = null, bool selectable = false,
			Func<UiGridCell, IUiBindableControl> bindableControlGetter = null)
		{
			IsSelectable = selectable;
			Caption = caption;
			DataSource = dataSource;
			FieldType = fieldType;
			Width = width;
			ViewControl = viewControl;
			EditControlGetter = editControlGetter ?? bindableControlGetter;
			IsSortable = true;
			DecimalsCount = -1;
		}

		/// <summary>
		/// A column whose cells are edited with the control editControlGetter gives.
		/// </summary>
		public UiListColumn(string caption, string dataSource, QueryFieldType fieldType, int width, Func<UiGridCell, IUiBindableControl> editControlGetter)
			: this(caption, dataSource, fieldType, width, false, null, editControlGetter)
		{
			IsEditable = editControlGetter != null;
		}

		public string Caption { get; set; }
		public string DataSource { get; set; }
		public QueryFieldType FieldType { get; set; }
		public int Width { get; set; }
		public bool IsReadOnly { get; set; }
		public bool IsEditable { get; set; }
		public bool IsSortable { get; set; }
		public bool IsFullWidthColumn { get; set; }
		public bool WordWrap { get; set; }
		public bool IsLink { get; set; }
		public Action<IUiListColumn, object> LinkAction { get; set; }
		public bool IsCustomDraw { get; set; }
		public Func<UiGridCell, Image> CustomDrawFunction { get; set; }
		/// <summary>
		/// Digits after the point for number columns; below zero the type's own format is used.
		/// </summary>
		public int DecimalsCount { get; set; }
		/// <summary>
		/// The column's cells are offered for choosing a value (a choice of the row's record).
		/// </summary>
		public bool IsSelectable { get; set; }
		public IUiBindableControl ViewControl { get; set; }
		public Func<UiGridCell, IUiBindableControl> EditControlGetter { get; set; }
		/// <summary>
		/// The same as EditControlGetter: the control that edits a cell of the column.
		/// </summary>
		public Func<UiGridCell, IUiBindableControl> BindableControlGetter
		{
			get { return EditControlGetter; }
			set { EditControlGetter = value; }
		}

		public override string ToString()
		{
			return Caption ?? DataSource;
		}
	}
}
