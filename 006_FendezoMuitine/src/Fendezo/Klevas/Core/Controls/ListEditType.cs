/*
 * Names the ways the records of a list can be edited. No member sets a value, so each takes its
 * position from zero in declaration order. Inserting or reordering members changes the numbers of
 * all those after it.
 */
namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// How the records of a list are edited.
	/// </summary>
	public enum ListEditType
	{
		None,
		NoEdit,
		ViewOnly,
		Hide,
		Grid,
		Table,
		Simple,
		Row,
		Inline,
		InCell,
		CellEdit,
		EditableCells,
		CellsEditable,
		MultipleCells,
		FullInlineEditing,
		Edit,
		EditAndView,
		FullEdit,
		Form,
		EditForm,
		ModelForm,
		UiModel,
		Dialog,
		ModalDialog,
		Zoom,
		SideWindow,
		Preview,
		OnlyButton,
		AddinButton,
		Dynamic,
		Fixed,
		Mixed,
		PreAllocated,
		FormAndFastEdit,
		TableCellsAndDataForm,
		WithSeparateFormUponEdit,
		TemplateSelector,
		On_Coulumn_Click,
		On_Screen_Form
	}
}
