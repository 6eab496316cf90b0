/*
 * Defines the grid of alternative evidence groups: four read-only columns (number, type, documents
 * text, attachments text), a header with only search and add buttons, and no filter or footer.
 * Rows are edited in a separate HxAlternativeEvidenceUiModelForm, bound to an
 * HxAlternativeEvidenceUiModelController built for the chosen row. sequenceNumber is kept as a
 * 1-based running count: new rows take the next number, and deletions close the gaps.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.IMdas.Hx;
using System.Drawing;
using System.Linq;
using Fendezo.Klevas;

namespace Fendezo.Muitine.IMdas.MessageForms
{
	public class AlternativeEvidenceListDescriptor : UiModelListDescriptor<AlternativeEvidenceGroup>
	{
		public AlternativeEvidenceListDescriptor(IOrmActionCollection dataSource) : base(dataSource)
		{
			this.EditType = ListEditType.WithSeparateFormUponEdit;
		}

		protected override void InitializeComponent()
		{
			this.HasTemporaryItem = true;
			Columns.Add(new UiListColumn(Lang.GetString("Nr"), "sequenceNumber", QueryFieldType.String, 30, false) { });
			Columns.Add(new UiListColumn(Lang.GetString("Tipas"), "TypeDescription", QueryFieldType.String, 150, false) { });
			Columns.Add(new UiListColumn(Lang.GetString("DocumentsButton"), "AllDocumentsText", QueryFieldType.String, 300, false) { IsFullWidthColumn = true });
			Columns.Add(new UiListColumn(Lang.GetString("Files"), "AllAttachmentsText", QueryFieldType.String, 300, false) { IsFullWidthColumn = true });
		}

		protected override IUiGridHeaderControl GetGridFilterControl() => null;

		protected override IUiGridHeaderControl GetGridFooterControl() => null;

		protected override IUiGridHeaderControl GetGridHeaderControl()
		{
			IUiGridHeaderControl control = Factory.UserInterface.Lists.GridHeaderControl;
			control.ToolbarControls = QueryToolbarControls.Search | QueryToolbarControls.AddData;
			return control;
		}

		protected override UiModelForm GetUiModelForm(IUiModelController controller, Rectangle rectangle, System.Collections.Generic.IList<IUiListColumn> columns)
		{
			var form = new HxAlternativeEvidenceUiModelForm();
			form.Initialize(controller, false);
			return form;
		}

		protected override IUiModelController GetController(IOrmDataRow dataEngine) => new HxAlternativeEvidenceUiModelController(this.Factory, dataEngine as AlternativeEvidenceGroup);

		protected override OrmEntityRowCore GetOrmEntityRow(UiGridEditOperationType uiGridEditOperationType, object data)
		{
			AlternativeEvidenceGroup result = data as AlternativeEvidenceGroup;
			if (uiGridEditOperationType == UiGridEditOperationType.New)
			{
				result = new AlternativeEvidenceGroup();
				// The number is one past the current row count. For example, with 3 rows the new
				// group gets 4. This relies on existing numbers already being 1..n, which
				// DeleteData restores.
				result.sequenceNumber.Value = this.DataSource.Count + 1;
				result.IsNew = true;
			}
			else
			{
				base.GetOrmEntityRow(uiGridEditOperationType, data);
				// A stored zero is treated as unnumbered and becomes 1.
				if (result.sequenceNumber.Value == 0)
					result.sequenceNumber.Value = 1;
			}
			return result;
		}

		protected override void DeleteData(UiGridEditOperationType uiGridEditOperationType, object data, Rectangle rectangle,
			bool showDeleteWarning = true)
		{
			base.DeleteData(uiGridEditOperationType, data, rectangle, showDeleteWarning);
			var list = this.DataSource.Cast<AlternativeEvidenceGroup>();
			// Survivors are renumbered in their old order: numbers 1, 3, 4 left after deleting row
			// 2 become 1, 2, 3. OrderBy is stable, so equal numbers keep their list order.
			var orderedList = list.OrderBy(item => item.sequenceNumber.Value).ToList();
			for (int i = 0; i < orderedList.Count; i++)
				orderedList[i].sequenceNumber.Value = i + 1;
			// Refreshes the grid so the new numbers are shown.
			PerformRefreshData();
		}
	}
}
