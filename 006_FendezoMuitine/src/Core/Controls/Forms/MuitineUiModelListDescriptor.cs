/*
 * Abstract grid list descriptor that puts a Muitine query engine behind a list. When the grid
 * opens a row for insert, edit, read-only or delete, GetOrmEntityRow uses reflection to build a
 * DataEngine<T> for the template's ORM type. It loads the record by the engine's key field, or by
 * a recordno column, and hooks document-head warning, question and exception requests to
 * PackageManagerUiDispacherItem. DefineDefaultFilter replaces the engine's default filter and sort
 * with DefaultFilter and DefaultOrder. Subclasses supply reports through GetReportsList, and
 * InitializeReportsMenu puts them at the top of the Reports dropdown.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Klevas.Core.Query;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Core.Query;
using Fendezo.Muitine.Customs.BD;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Fendezo.Muitine.Core.Controls.Forms
{
    /// <summary>
    /// Bendra sąrašo šablonas, į kurį pridėti mygtukai ir išplėstinės funkcijos
    /// </summary>
    public abstract class MuitineUiModelListDescriptor : UiModelQueryGridDescriptorCore
    {
		/// <summary>
		/// When true, existing rows are looked up by their recordno column instead of the engine's
		/// key field. If that lookup throws, GetItemByIdentity falls back to the key field.
		/// </summary>
		public bool PrimaryKeyByRecordNumber { get ; set; } = false;

		/// <summary>
		/// Wraps the template in a Muitine QueryEngine bound to MuitineApplication.Environment and
		/// passes the two flags as they stand.
		/// </summary>
		public MuitineUiModelListDescriptor(QueryTemplateCore template) : this(new Query.QueryEngine(MuitineApplication.Environment, template, false, true))
		{

		}

		protected MuitineUiModelListDescriptor(QueryEngineCore engine) : base(engine)
		{
			// Initializes the engine that was stored by the base constructor. The assignments that
			// follow then override the descriptor defaults for Muitine lists.
			QueryEngineCore.Initialize();
			HasTemporaryItem = true;
			ChooseMode = ChooseModeBehavior.None;
			// Lists whose template is declared parallel still run with IsParallelQuery off. Other
			// execute types keep whatever the base set.
			if (QueryEngineCore.QueryTemplateCore.ExecuteType == QueryExecuteType.Parallel)
				IsParallelQuery = false;
		}

		protected override bool MustExecuteDataChange(Type type, object identity)
		{
			// Each data-change check marks the list as waiting for an update, whatever the base
			// then decides.
			IsWaitingForUpdate = true;
			return base.MustExecuteDataChange(type, identity);
		}

		protected override IUiGridHeaderControl GetGridHeaderControl()
		{
			IUiGridHeaderControl result = Factory.UserInterface.Lists.GridHeaderControl;
			// Limits the header toolbar to the view and config buttons.
			result.ToolbarControls = QueryToolbarControls.ShowViewButton | QueryToolbarControls.ConfigButton;
			return result;
		}

		protected override IUiGridHeaderControl GetGridFilterControl()
		{
			// Null means no separate filter control is supplied for this list.
			return null;
		}

		protected override OrmEntityRowCore GetOrmEntityRow(UiGridEditOperationType uiGridEditOperationType, object data,
			AdditionalValuesSetDelegate setAdditionalValuesFunction)
		{
			// Points the template at the Muitine database before the ORM type is resolved and any
			// record is loaded.
			QueryTemplate queryTemplate = QueryEngineCore.QueryTemplateCore as QueryTemplate;
			queryTemplate.SetDatabasePath(MuitineApplication.Environment);
			Type ormType = QueryEngineCore.QueryTemplateCore.GetOrmType();
			// Builds a closed DataEngine<T> for the template's ORM type. For example, a template
			// whose GetOrmType returns X gives DataEngine<X>, created with the Klevas environment.
			Type dataEngineType = typeof(DataEngine<>);
			Type[] typeArgs = { ormType };
			Type genericType = dataEngineType.MakeGenericType(typeArgs);
			IDataEngine dataEngine = Activator.CreateInstance(genericType, Klevas.FendezoApplication.EnvironmentCore) as IDataEngine;
			OrmEntityRowCore result = null;

			// An ORM row passed in directly is reloaded by its Identity in Update mode, whatever
			// the operation type. It is returned without warning handlers attached.
			if (data is OrmEntityRow)
			{
				result = dataEngine.GetItemByIdentity(((OrmEntityRowCore)(data as OrmEntityRow))?.Identity, DocumentEngineMode.Update, setAdditionalValuesFunction);
				return result;
			}
			
			// All other data is cast to DataRow, so an object of any other type throws here.
			// Insert ignores the row.
			DataRow selectedRow = (DataRow)data;
			// Insert first tries NewRecordGetter. An empty record with a null identity is fetched
			// in Insert mode only if the getter is absent or returns null.
			if (uiGridEditOperationType == UiGridEditOperationType.Insert)
			{
				if (NewRecordGetter != null)
					result = NewRecordGetter();
				if (result == null)
					result = GetItemByIdentity(dataEngine, null, DocumentEngineMode.Insert, setAdditionalValuesFunction);
			}
			else if (uiGridEditOperationType == UiGridEditOperationType.Edit)
				result = GetItemByIdentity(dataEngine, selectedRow, DocumentEngineMode.Update, setAdditionalValuesFunction);
			else if (uiGridEditOperationType == UiGridEditOperationType.Readonly)
				result = GetItemByIdentity(dataEngine, selectedRow, DocumentEngineMode.Return, setAdditionalValuesFunction);
			else if (uiGridEditOperationType == UiGridEditOperationType.Delete)
				result = GetItemByIdentity(dataEngine, selectedRow, DocumentEngineMode.Update, setAdditionalValuesFunction);

			// An operation type not matched above leaves result null. AttachWarningEvents then
			// adds nothing, because its as cast yields null.
			AttachWarningEvents(result);
			return result;
		}

		/// <summary>
		/// Only MuitineDocumentHead rows get handlers. Each call adds a fresh set of three handlers
		/// to the row it is given.
		/// </summary>
		private void AttachWarningEvents(OrmEntityRowCore result)
		{
			MuitineDocumentHead mdh = result as MuitineDocumentHead;
			if (mdh != null)
			{
				mdh.ShowWarningRequest += new Action<string, string, UiMessageBoxIcon>((text, title, icon) => PackageManagerUiDispacherItem.ShowWarning(text, title, icon));
				mdh.ShowQuestionWarningRequest += new Action<QuestionEventArgs>((eventArgs) => PackageManagerUiDispacherItem.ShowQuestionWarning(eventArgs));
				mdh.ShowExceptionRequest += new Action<Exception>((ex) =>  PackageManagerUiDispacherItem.ShowException(ex) );
			}
		}

		/// <summary>
		/// With PrimaryKeyByRecordNumber set and no row, the first branch fetches with a null
		/// identity and the second branch is skipped. With a row, it filters on Eq("recordno",
		/// value).
		/// </summary>
		private OrmEntityRowCore GetItemByIdentity(IDataEngine dataEngine, DataRow row, DocumentEngineMode mode, AdditionalValuesSetDelegate setAdditionalValuesFunction)
		{
			OrmEntityRowCore result = null;
			object identity = null;
			bool isOk = true;

			if (PrimaryKeyByRecordNumber)
			{
				if (row == null)
					result = dataEngine.GetItemByIdentity(identity, mode, setAdditionalValuesFunction);
				else
				{
					// Any exception while reading recordno or fetching sets isOk to false, and the
					// key-field path below runs instead.
					try
					{
						identity = row["recordno"];
						result = dataEngine.GetRecord(new Expression().Eq("recordno", identity), mode, setAdditionalValuesFunction);
					}
					catch
					{
						isOk = false;
					}
				}
			}

			// Key-field path. For example, if PrimaryKeyByRecordNumber is false and the row's key
			// field holds 42, this calls GetItemByIdentity(42, mode, ...). With no row the
			// identity stays null.
			if (!PrimaryKeyByRecordNumber || !isOk)
			{
				if (row != null)
					identity = row[QueryEngineCore.KeyField.Key];
				result = dataEngine.GetItemByIdentity(identity, mode, setAdditionalValuesFunction);
			}

			return result;
		}

		protected override OrmEntityRowCore GetOrmEntityRowByIdentity(object identity)
		{
			QueryTemplate queryTemplate = QueryEngineCore.QueryTemplateCore as QueryTemplate;
			// Sets the database path before the base lookup, just as GetOrmEntityRow does.
			queryTemplate.SetDatabasePath(MuitineApplication.Environment);
			return base.GetOrmEntityRowByIdentity(identity);
		}

		public override void DefineDefaultFilter(ParametersDictionary queryParameters)
		{
			base.DefineDefaultFilter(queryParameters);
			// Clears the default filters after the base call, so only DefaultFilter, if set,
			// remains. An empty DefaultFilter leaves no default filter at all.
			QueryEngineCore.DefaultFilters.Clear();
			if (!string.IsNullOrEmpty(DefaultFilter))
			{
				FilterExpression filter = new FilterExpression(null, DefaultFilter, QueryEngineCore.KeyField, null, "FILTRAS");
				QueryEngineCore.DefaultFilters.Add(filter);
			}
			if (!string.IsNullOrEmpty(DefaultOrder))
			{
				// Normalises the order name to match field keys, so " dok_nr " becomes "DOK_NR".
				// An unknown field name leaves the existing default sort untouched.
				string fieldName = DefaultOrder.ToUpper().Trim();
				if (QueryEngineCore.Fields.Contains(fieldName))
				{
					QueryEngineCore.DefaultSort.Clear();
					SortItem sortItem = new SortItem(null, QueryEngineCore.Fields[fieldName]);
					QueryEngineCore.DefaultSort.Add(sortItem);
				}
			}
		}

		protected void InitializeReportsMenu(QueryListHeaderUserControl model)
		{
			List<Reports.QueryReportEngine> reportsList = GetReportsList();
			// A null or empty report list leaves the menu unchanged and adds no separator.
			if ((reportsList?.Count ?? 0) == 0)
				return;

			// Report buttons go in at positions 0 to n-1 in list order, ahead of the existing
			// dropdown items. A separator then goes in at n. For example, two reports give buttons
			// at 0 and 1 and the separator at 2.
			int i = 0;
			foreach (Muitine.Core.Reports.QueryReportEngine engine in reportsList)
			{
				// Each button's handler captures its own loop engine, so a click runs that
				// button's report.
				IUiRibbonButton sep = model.GetEditButton(engine.OutputType.GetExportTypeImage(), new EventHandler((sender, e) => RunReport(engine)), engine.Title, engine.Title, true);
				model.ReportsButton.UiDropDownItems.Insert(i, sep);
				i++;
			}
			IUiRibbonItem separator = Factory.UserInterface.Toolbars.RibbonSeparator;
			model.ReportsButton.UiDropDownItems.Insert(i, separator);
		}

		/// <summary>
		/// Subclasses override this to supply reports. The default null adds no menu items.
		/// </summary>
		protected virtual List<Reports.QueryReportEngine> GetReportsList() => null;

		private void RunReport(Reports.QueryReportEngine engine)
		{
			UiSystem.ShowDialog(() =>
			{
				// Reloads the report from its file on every run, so each click gets a fresh engine
				// instead of reusing the listed one.
				Reports.QueryReportEngine newEngine = Reports.QueryReportEngine.FromXml(engine.FileName, true);
				Klevas.Core.Reports.QueryReport.QueryReportRunUiModelForm report = new Klevas.Core.Reports.QueryReport.QueryReportRunUiModelForm();
				report.Initialize(Factory, newEngine);
				return report.GetControl() as IUiForm;
			});
		}

		/// <summary>
		/// Deletion is refused only when all three hold: DeleteAdminOnly is set, the licence type
		/// is MDASAdmin or TestModuleAdmin, and the current user is not an administrator.
		/// </summary>
		protected bool CanDeleteByAdministratorParameter { get
				{
					if (!(bool)MuitineApplication.Environment.CoreModule.DeleteAdminOnly)
						return true;
					if (!Klevas.Core.Utilities.Utilities.InList(MuitineApplication.Environment.LicenceManager.LicenceType,
						new Application.Registration.LicenceTypes[] { Application.Registration.LicenceTypes.MDASAdmin, Application.Registration.LicenceTypes.TestModuleAdmin }))
						return true;
					if (MuitineApplication.Environment.IsAdministrator)
						return true;

					return false;
				}
			}
	}
}
