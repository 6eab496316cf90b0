/*
 * Base grid for the PPM records of one document type. It lists rows from a query engine and adds a
 * ribbon whose buttons call the PpmController to add the current document, clone, edit, import,
 * export and delete. Subclasses supply the key column, the document type, the head object type and
 * how to open the selected document. Button states are recomputed after each selection change and
 * data load, based on whether a head-type document is open, who owns the selected row, whether
 * export files exist and whether a folder is set. Every handler reads PpmController, so it must be
 * assigned first.
 */
namespace Fendezo.Muitine.Customs.PPMExport
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Linq;
	using System.Threading.Tasks;
	using Fendezo.Klevas;
	using Fendezo.Klevas.Core;
	using Fendezo.Klevas.Core.Application;
	using Fendezo.Klevas.Core.Controls;
	using Fendezo.Klevas.Core.Controls.Grid;
	using Fendezo.Klevas.Core.Query;
	using Fendezo.Muitine.Core.Application;
	using Fendezo.Muitine.Core.Document;
	using Fendezo.Muitine.Core.Orm;
	using Fendezo.Muitine.Core.Query;
	using Fendezo.Muitine.Customs.BD;
	using Fendezo.Muitine.Customs.Bd;
	using Fendezo.Muitine.Customs.EUR1;
	using Fendezo.Muitine.Customs.Module;
	using Fendezo.Muitine.Resources;

	public abstract class PPMUiModelListDescriptor : UiModelQueryGridDescriptorCore
	{
		public event EventHandler FormClosed = delegate { };

		private IUiRibbonButton newByOldButton;
		private IUiRibbonButton importButton;
		private IUiRibbonButton exportButton;
		private IUiRibbonButton createButton;
		private IUiRibbonButton editButton;

		/// <summary>
		/// Without an explicit engine, the list queries through a BdPPMQuery.
		/// </summary>
		public PPMUiModelListDescriptor() : this(new QueryEngine(MuitineApplication.Environment, new BdPPMQuery(), false, true))
		{
			PpmController = null;
			this.QueryEngineCore.Initialize();
			EnableMultipleRowsSelection = true;
		}

		public PPMUiModelListDescriptor(QueryEngine queryEngine) : base(queryEngine)
		{
			PpmController = null;
			this.QueryEngineCore.Initialize();
			EnableMultipleRowsSelection = true;
		}

		public PPMUiModelController PpmController { get; internal set; }

		/// <summary>
		/// Turns off temporary rows, new-row selection and reordering of columns and rows, while
		/// keeping multiple selection on.
		/// </summary>
		protected override void InitializeComponent()
		{
			this.HasTemporaryItem = false;
			this.MustSelectNewRecordRow = false;
			this.CanReorderColumns = false;
			this.CanReorderRows = false;
			this.EnableMultipleRowsSelection = true;
		}

		protected override IUiGridHeaderControl GetGridFooterControl()
		{
			return null;
		}

		protected override IUiGridHeaderControl GetGridHeaderControl()
		{
			var headerOnlyControl = new QueryListHeaderUserControl(this.QueryEngineCore, GridContents)
			{
				AlwaysShowSmallButtons = AlwaysSmallRibbonButtons,
				ToolbarControls = QueryToolbarControls.EditPanelControls | QueryToolbarControls.UtilityPanelControls,
				AdditionalRibbonInitialize = AdditionalRibbonInitialize
			};

			headerOnlyControl.Initialize(this.Factory);

			// Each selection change re-evaluates the ribbon button states.
			GridContents.SelectedRowChanged += (object sender, EventArgs e) => UpdateImportAndExportButtonsState();

			var gridControl = (IUiGridHeaderControl)headerOnlyControl.GetControl();

			return gridControl;
		}

		/// <summary>
		/// Relabels the standard create, edit and delete buttons, hides the actions button and adds
		/// import and export buttons. All five are made large before their initial state is set.
		/// The edit panel receives delete, clone, import, edit and export in that order.
		/// </summary>
		private void AdditionalRibbonInitialize(Klevas.Core.Controls.Grid.ListHeaderUserControl model)
		{
			var headerModel = model as QueryListHeaderUserControl;

			headerModel.CreateButton.Text = Lang.GetString("AddCurrentRecord");
			createButton = headerModel.CreateButton;
			newByOldButton = headerModel.CloneButton;
			editButton = headerModel.EditButton;
			this.createButton.ToolTipText = Lang.GetString("AppendCurrentBDRecord");
			model.ActionsButton.Visible = false;
			this.editButton.ToolTipText = Lang.GetString("EditSelectedBDRecord");
			headerModel.DeleteButton.ToolTipText = Lang.GetString("DeleteSelectedBDRecords");
			
			// Import runs through UiSystem.StartNew, while export runs directly in the click
			// handler. Both refresh the list afterwards.
			importButton = model.GetEditButton(BitmapResources.ImportButton, (sender, e) => UiSystem.StartNew(() =>
			{
				this.PpmController.ImportRun();
				this.PerformRefreshData();
			}), Lang.GetString("Append"), Lang.GetString("AppendBDFromFolder"), false);

			exportButton = model.GetEditButton(BitmapResources.ExportButton, (sender, e) =>
			{
				this.PpmController.ExportRun();
				this.PerformRefreshData();
			}, Lang.GetString("CopyToFolder"), Lang.GetString("CopyBDToFolder"), false);

			this.createButton.UiMinSizeMode = Klevas.Core.Controls.UiRibbonElementSizeMode.Large;
			this.createButton.UiMaxSizeMode = Klevas.Core.Controls.UiRibbonElementSizeMode.Large;
			this.editButton.UiMinSizeMode = Klevas.Core.Controls.UiRibbonElementSizeMode.Large;
			this.editButton.UiMaxSizeMode = Klevas.Core.Controls.UiRibbonElementSizeMode.Large;
			headerModel.DeleteButton.UiMinSizeMode = Klevas.Core.Controls.UiRibbonElementSizeMode.Large;
			headerModel.DeleteButton.UiMaxSizeMode = Klevas.Core.Controls.UiRibbonElementSizeMode.Large;
			this.importButton.UiMinSizeMode = Klevas.Core.Controls.UiRibbonElementSizeMode.Large;
			this.importButton.UiMaxSizeMode = Klevas.Core.Controls.UiRibbonElementSizeMode.Large;
			this.exportButton.UiMinSizeMode = Klevas.Core.Controls.UiRibbonElementSizeMode.Large;
			this.exportButton.UiMaxSizeMode = Klevas.Core.Controls.UiRibbonElementSizeMode.Large;

			// Called only after all buttons are assigned, because the state update touches each of
			// them.
			this.UpdateImportAndExportButtonsState();
			model.EditPanel.UiItems.Add(headerModel.DeleteButton);
			model.EditPanel.UiItems.Add(newByOldButton);
			model.EditPanel.UiItems.Add(this.importButton);
			model.EditPanel.UiItems.Add(headerModel.EditButton);
			model.EditPanel.UiItems.Add(this.exportButton);
		}

		/// <summary>
		/// Maps grid operations. Add copies open head-type documents into PPM, Clone opens a copy
		/// of the selected stored document, Edit defers to the subclass, and other operations go to
		/// the base class. Any exception is shown in a box rather than propagated.
		/// </summary>
		protected override void EditData(UiGridEditOperationType uiGridEditOperationType, object data, UiGridEditEventArgs e)
		{
			try
			{
				var factory = MuitineApplication.Environment.CustomsModule.Factory as CustomsModuleFactory;

				if (uiGridEditOperationType == UiGridEditOperationType.Add)
				{
					PpmController.CurrentToPpmRun();
					this.PerformRefreshData();
				}
				else if(uiGridEditOperationType == UiGridEditOperationType.Clone)
				{
					// Clone needs a DataRow; any other data does nothing.
					if (data as DataRow == null) return;
					CloneRecord(data as DataRow);
				}
				else if (uiGridEditOperationType == UiGridEditOperationType.Edit)
				{
					OpenSelectedDocument();
				}
				else
					base.EditData(uiGridEditOperationType, data, e);
			}
			catch (Exception ex)
			{
				UiExceptionBox.Show(ex);
			}
		}

		/// <summary>
		/// Closes the PPM form, then opens a new document copied from the stored one whose identity
		/// is in the row's DataRowKey column.
		/// </summary>
		private void CloneRecord(DataRow data)
		{
			PpmController.UiForm.UiClose();

			UiSystem.StartNew(() =>
			{
				var args = new MuitineDocumentEditArgs
				{
					DocumentKind = this.DocumentType,
					DocumentLocation = MuitineDocumentLocation.DataBaseStored,
					Identity = data[DataRowKey].ToString(),
					Mode = Klevas.Core.Orm.DocumentEngineMode.CopyFromStored
				};
				MuitineDocumentCollectionUiModelForm.OpenOrActivate(args);
			});
		}

		public abstract void OpenSelectedDocument();

		protected override void OnDeleteRecord(object sender, UiGridEditEventArgs e)
		{
			// The prompt shows the number of selected rows, and any answer other than Yes cancels.
			var result = UiWarnBox.Show(LangSys.GetString("ArNoresitePasalintiPazymetusIrasus", e.DataRows.Count), LangSys.GetString("Taipne"), LangSys.GetString("MSG_DEMESIO"), 
										UiMessageBoxIcon.Question);

			if (result != (int)UiButtonId.Yes) return;

			var identities = new List<string>();

			// A single-row item takes precedence over the multi-row list, and each identity comes
			// from the DataRowKey column. For example, two selected rows with e.Data null give two
			// identities.
			if (e.Data != null)
				identities.Add(((DataRow)e.Data.Data)[DataRowKey].ToString());
			else if(e.DataRows != null)
				identities.AddRange(e.DataRows.Select(item => ((DataRow)item.Data)[DataRowKey].ToString()));

			this.PpmController.DeleteFromPpm(identities);
			this.PerformRefreshData();
		}

		protected override void AfterListDataLoad()
		{
			base.AfterListDataLoad();

			UpdateImportAndExportButtonsState();
		}

		/// <summary>
		/// True when any open document data source has exactly the exporter's head document type;
		/// subclasses of that type do not count.
		/// </summary>
		public bool IsCurrentDocumentOpen()
		{
			var docs = MuitineDocumentCollectionUiModelForm.GetDataSources();

			return docs.Any(item => item.GetType() == PpmController.DataSource.Exporter.HeadDocumentType);
		}

		/// <summary>
		/// A row is editable only when its OWNER column equals the current user name. No selection
		/// counts as not editable.
		/// </summary>
		private bool IsCurrentRecordEditable()
		{
			var row = GridContents.SelectedRow?.Data as DataRow;

			return row != null && row["OWNER"].ToString() == MuitineApplication.Environment.UserName;
		}

		/// <summary>
		/// Because the method is async void, callers continue at once. The state is applied after a
		/// 100 ms delay, using the grid and controller state at that moment.
		/// </summary>
		internal async void UpdateImportAndExportButtonsState()
		{
			await Task.Delay(100);
			this.createButton.Enabled = IsCurrentDocumentOpen();
			// Clone is offered only for a row the user does not own, and only when the grid has
			// rows. The edit button is labelled for editing on an owned row and for viewing
			// otherwise.
			this.newByOldButton.Enabled = !IsCurrentRecordEditable() && GridContents.Rows.Count != 0;
			this.editButton.Text = IsCurrentRecordEditable() ? Lang.GetString("Redaguoti") : Lang.GetString("Perziureti");
			// Import depends on export files existing. Export needs a non-blank exporter folder
			// and at least one loaded row.
			this.importButton.Enabled = PpmController.DataSource.ExportFilesExists;
			this.exportButton.Enabled = !string.IsNullOrWhiteSpace(PpmController.DataSource.Exporter.Folder)
										&& (GridContents.Data.Rows.Count > 0);

			createButton.Refresh();
			newByOldButton.Refresh();
			editButton.Refresh();
			exportButton.Refresh();
			importButton.Refresh();
		}

		protected override IUiGridHeaderControl GetGridFilterControl()
		{
			return null;
		}

		/// <summary>
		/// DataRowKey names the identity column used by clone and delete. DocumentType is the kind
		/// of document opened when cloning.
		/// </summary>
		public abstract string DataRowKey { get; }
		public abstract MuitineDocumentType DocumentType { get; }
		public abstract Type HeadObjectType { get; }
	}
}
