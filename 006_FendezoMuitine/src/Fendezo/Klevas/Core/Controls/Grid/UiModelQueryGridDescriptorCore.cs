using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;

namespace Fendezo.Klevas.Core.Controls.Grid
{
	/// <summary>
	/// A list of the result rows of a query: the rows are DataRows of the query's result, and a
	/// row's record is read by the row's key from the ORM type of the query's template.
	/// </summary>
	public abstract class UiModelQueryGridDescriptorCore : UiModelBaseListDescriptor
	{
		protected UiModelQueryGridDescriptorCore(QueryEngineCore engine)
		{
			QueryEngineCore = engine;
			HasQuickFilter = true;
		}

		public QueryEngineCore QueryEngineCore { get; private set; }

		/// <summary>
		/// A list that defines no columns of its own shows the columns of the query's setting;
		/// the selected row is told to the query's template (favourites read it).
		/// </summary>
		protected override void AfterInitializeComponent()
		{
			base.AfterInitializeComponent();
			if (Columns.Count == 0)
			{
				foreach (ColumnItem column in QueryEngineCore.Columns)
				{
					if (column is IUiListColumn listColumn)
						Columns.Add(listColumn);
				}
			}
			GridContents.SelectedRowChanged += (sender, e) =>
			{
				if (QueryEngineCore.QueryTemplateCore != null)
					QueryEngineCore.QueryTemplateCore.CurrentRow = GridContents.SelectedRow?.Data as DataRow;
			};
		}

		/// <summary>
		/// The row's format with the formats of the template's cell formatters the row matches.
		/// </summary>
		protected override CellFormat GetRowFormat(object item)
		{
			CellFormat result = base.GetRowFormat(item);
			DataRow row = item as DataRow;
			if (row == null || QueryEngineCore.QueryTemplateCore == null)
				return result;
			foreach (FormatExpression expression in QueryEngineCore.QueryTemplateCore.CellFormatter)
			{
				if (expression.Format == null || !expression.IsMatch(row))
					continue;
				result = new CellFormat(expression.Format.Font ?? result.Font, expression.Format.BackColor ?? result.BackColor, expression.Format.ForeColor ?? result.ForeColor);
			}
			return result;
		}

		/// <summary>
		/// The result rows of the selected rows.
		/// </summary>
		public new List<DataRow> GetSelectedRows()
		{
			return base.GetSelectedRows().OfType<DataRow>().ToList();
		}

		public override QueryEngineCore GetQueryEngine()
		{
			return QueryEngineCore;
		}

		/// <summary>
		/// The caption of a form showing the list.
		/// </summary>
		public override string FormCaption
		{
			get { return QueryEngineCore?.QueryTemplateCore?.Caption ?? ""; }
		}

		/// <summary>
		/// Runs the query with the list's quick search text and gives the rows of its result.
		/// </summary>
		public override IEnumerable GetData()
		{
			QueryEngineCore.QuickSearchText = GridContents.QuickSearchText;
			DataSet result = QueryEngineCore.ExecuteDataSet(LimitExecuteMode.AddToLimitString);
			if (result == null || result.Tables.Count == 0)
				return new DataRow[0];
			return result.Tables[0].Rows;
		}

		/// <summary>
		/// A new row's record is asked for with Insert.
		/// </summary>
		protected override UiGridEditOperationType NewRecordOperationType => UiGridEditOperationType.Insert;

		protected override OrmEntityRowCore GetOrmEntityRow(UiGridEditOperationType uiGridEditOperationType, object data, AdditionalValuesSetDelegate setAdditionalValuesFunction)
		{
			IDataEngine dataEngine = GetDataEngine();
			if (data is UiGridDataRow gridRow)
				data = gridRow.Data;
			if (data is OrmEntityRowCore row)
				return dataEngine.GetItemByIdentity(row.Identity, DocumentEngineMode.Update, setAdditionalValuesFunction);

			object identity = null;
			DocumentEngineMode mode = DocumentEngineMode.Insert;
			if (!IsNewOperation(uiGridEditOperationType))
			{
				DataRow dataRow = data as DataRow;
				if (dataRow == null)
					return null;
				identity = dataRow[QueryEngineCore.KeyField.Key];
				mode = uiGridEditOperationType == UiGridEditOperationType.Readonly || uiGridEditOperationType == UiGridEditOperationType.View
					? DocumentEngineMode.Return : DocumentEngineMode.Update;
			}
			return dataEngine.GetItemByIdentity(identity, mode, setAdditionalValuesFunction);
		}

		protected override OrmEntityRowCore GetOrmEntityRowByIdentity(object identity)
		{
			return GetDataEngine().GetItemByIdentity(identity, DocumentEngineMode.Update, null);
		}

		/// <summary>
		/// The data engine of the template's ORM type.
		/// </summary>
		protected IDataEngine GetDataEngine()
		{
			Type ormType = QueryEngineCore.QueryTemplateCore.GetOrmType();
			Type engineType = typeof(DataEngine<>).MakeGenericType(ormType);
			return (IDataEngine)Activator.CreateInstance(engineType, QueryEngineCore.Environment);
		}

		/// <summary>
		/// Deletes the records from the database.
		/// </summary>
		protected override void PerformDeleteData(OrmEntityRowCore item)
		{
			item.Delete();
		}

		protected override bool MustExecuteDataChange(Type type, object identity)
		{
			Type ormType = QueryEngineCore?.QueryTemplateCore?.GetOrmType();
			return ormType == null || type == null || ormType.IsAssignableFrom(type);
		}
	}
}
