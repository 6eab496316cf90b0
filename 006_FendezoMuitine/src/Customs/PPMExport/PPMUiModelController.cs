/*
 * Drives the PPM list panel for one exporter. It builds a list descriptor that matches the
 * exporter's head document type and sends the list's add, import, export and delete actions to one
 * runner. That runner saves the data source, builds an exporter for the chosen mode, runs it in a
 * progress form and refreshes the list. Confirmation prompts from the exporter are answered on the
 * UI thread through a blocking callback. The descriptor field is set only when
 * DocumentListContainer is first read.
 */
namespace Fendezo.Muitine.Customs.PPMExport
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using Fendezo.Klevas;
	using Fendezo.Klevas.Core;
	using Fendezo.Klevas.Core.Application;
	using Fendezo.Klevas.Core.Controls;
	using Fendezo.Klevas.Core.Controls.ProgressForm;
	using Fendezo.Klevas.Core.Orm;
	using Fendezo.Muitine.Core.Application;
	using Fendezo.Muitine.Core.Orm;
	using System.IO.Compression;
	using System.Runtime.CompilerServices;
	using Fendezo.Muitine.Core.Document;
	using System.ComponentModel;
	using Fendezo.Muitine.Customs.BD;
	using Fendezo.Muitine.Customs.Module;
	using Fendezo.Muitine.Resources;

	public class PPMUiModelController : UiModelController<PpmDataSource>
	{
		/// <summary>
		/// Created in InitializeControls but evaluated on the first read of DocumentListContainer.
		/// That evaluation is also what assigns documentListDescriptor.
		/// </summary>
		private Lazy<IUiControl> documentListContainer;
		private PPMUiModelListDescriptor documentListDescriptor;

		public event EventHandler CloseForm = delegate { };

		public PPMUiModelController() { }

		public PPMUiModelController(Factory factory, OrmEntityRow dataSource) : base(factory, dataSource){}

		//**************
		//* Properties *
		//**************

		public PPMUiModelListDescriptor DocumentListDescriptor => this.documentListDescriptor;

		public IUiControl DocumentListContainer
		{
			get { return this.documentListContainer.Value; }
		}

		protected override void InitializeControls()
		{
			base.InitializeControls();

			this.documentListContainer = new Lazy<IUiControl>(() =>
			{
				// Picks the concrete descriptor by exact type match on the head document type. For
				// example, a TirDocument head yields a TirPPMUiModelListDescriptor.
				if (this.dataSource.Exporter.HeadDocumentType == typeof(Customs.BD.BDDocument))
					documentListDescriptor = new Bd.BdPPMUiModelListDescriptor();
				else if (this.dataSource.Exporter.HeadDocumentType == typeof(Customs.Tir.TirDocument))
					documentListDescriptor = new Tir.TirPPMUiModelListDescriptor();
				else if (this.dataSource.Exporter.HeadDocumentType == typeof(Customs.Cmr.CmrDocument))
					documentListDescriptor = new Cmr.CmrPPMUiModelListDescriptor();
				else if (this.dataSource.Exporter.HeadDocumentType == typeof(Customs.AirWay.AirDocument))
					documentListDescriptor = new AirWay.AirPPMUiModelListDescriptor();
				else if (this.dataSource.Exporter.HeadDocumentType == typeof(Customs.Smgs.SmgsDocument))
					documentListDescriptor = new Smgs.SmgsPPMUiModelListDescriptor();
				else if (this.dataSource.Exporter.HeadDocumentType == typeof(Customs.EUR1.Eur1Document))
					documentListDescriptor = new Eur1.Eur1PPMUiModelListDescriptor();

				// The descriptor gets the factory and a back reference used by its button
				// handlers. Its FormClosed is forwarded so that CloseForm subscribers are
				// notified.
				this.documentListDescriptor.Initialize(this.Factory);
				this.documentListDescriptor.PpmController = this;
				this.documentListDescriptor.UiDockStyle = UiDockStyle.Fill;
				this.documentListDescriptor.FormClosed += (s, e) => this.CloseForm(s, e);
				var container = this.documentListDescriptor.GetControl();
				container.Resizable = true;
				return container;
			});
		}

		public bool ShowHeaderAsLogItem { get; set; }

		// *****************
		// * Other updates *
		// *****************

		public override void UpdateScreenElements()
		{
			base.UpdateScreenElements();
		}

		/// <summary>
		/// Shared runner for every PPM action. Only the delete action passes identities,
		/// closeAfterRun closes the progress form when the run ends, and formMode picks the
		/// progress style, such as a save file run for export.
		/// </summary>
		private void PpmExporterRun(string caption, PPMExporterMode mode, List<string> identities = null, bool closeAfterRun = false, ProgressUiModelFormMode formMode = ProgressUiModelFormMode.SimpleProgress)
		{
			try
			{
				var env = Fendezo.Muitine.Core.Application.MuitineApplication.Environment.CustomsModule.Factory as Module.CustomsModuleFactory;
				// Saved first, so the exporter is created from the stored state.
				this.dataSource.Save();
				var MuitineDocumentHeadList = new List<MuitineDocumentHead>();

				if (mode == PPMExporterMode.ExportToPpm)
				{
					// Export to PPM takes every open document whose type exactly equals the head
					// document type. If none is open, an error is shown and the method returns
					// without refreshing.
					var docs = MuitineDocumentCollectionUiModelForm.GetDataSources().Where(item => item.GetType() == this.dataSource.Exporter.HeadDocumentType);

					if (docs.Count() == 0)
					{
						UiExceptionBox.Show(new Exception(Lang.GetString("WrongCurrentDocumentType")));
						return;
					}

					MuitineDocumentHeadList.AddRange(docs);
				}

				var expo = this.dataSource.GetNewPPMExporter(MuitineDocumentHeadList, mode, identities);
				expo.ShowConfirmRequest += ShowConfirmRequest;
				var args = new DataTaskEventArgs(caption, expo, true){ Mode = formMode, CloseAfterRun = closeAfterRun };
				UiSystem.RunDataTaskForm(args, true);

				// Errors caught inside the exporter are rethrown so that the same catch displays
				// them.
				if(expo.IsError)
					throw expo.Exception;
			}
			catch (Exception e)
			{
				UiExceptionBox.Show(e);
			}

			// Runs after success or after any caught error, but not after the early return for
			// missing documents.
			this.documentListDescriptor.PerformRefreshData();
		}

		/// <summary>
		/// args.Cancel ends up true only when the user answers No; any other answer leaves it
		/// false.
		/// </summary>
		private void ShowConfirmRequest(string text, CancelEventArgs args)
		{
			if(UiSystem.MainForm != null && UiSystem.MainForm.InvokeRequired)
			{
				// On a worker thread, the same method is queued on the main form's thread and this
				// thread waits for it, so args.Cancel is set before this call returns.
				var result = UiSystem.MainForm.BeginInvoke(new Action<string, CancelEventArgs>(ShowConfirmRequest), new object[] { text, args });	

				var hndl = result.AsyncWaitHandle;
				hndl.WaitOne();
			}
			else
			{
				args.Cancel = false;

				if (UiWarnBox.Show(text, Lang.GetString("Taipne"), Lang.GetString("MSG_DEMESIO"), UiMessageBoxIcon.Question) == (int)UiButtonId.No)
					args.Cancel = true;
			}
		}

		internal void CurrentToPpmRun()
		{
			PpmExporterRun(Lang.GetString("BdCopyToPPM"), PPMExporterMode.ExportToPpm, closeAfterRun: false);
		}

		internal void ExportRun()
		{
			PpmExporterRun(Lang.GetString("Eksportavimas"), PPMExporterMode.ExportProject, formMode: ProgressUiModelFormMode.SaveFileRun);
		}

		internal void ImportRun()
		{
			PpmExporterRun(Lang.GetString("Importavimas"), PPMExporterMode.ImportFromPpm);
		}

		internal void OpenDocument(string identity, MuitineDocumentType documentType)
		{
			// Closes the PPM form first, then opens the stored document in forced edit mode
			// through UiSystem.StartNew.
			this.UiForm.UiClose();

			UiSystem.StartNew(() =>
			{
				var args = new MuitineDocumentEditArgs
				{
					DocumentKind = documentType,
					DocumentLocation = MuitineDocumentLocation.DataBaseStored,
					Identity = identity,
					Mode = Klevas.Core.Orm.DocumentEngineMode.EditForce
				};
				MuitineDocumentCollectionUiModelForm.OpenOrActivate(args);
			});
		}

		internal void DeleteFromPpm(List<string> identities)
		{
			// Deletes the given identities and closes the progress form once the run ends.
			PpmExporterRun(Lang.GetString("DeklaracijuSalinimas"), PPMExporterMode.DeleteFromPpm, identities, closeAfterRun: true);
		}
	}

	public class PPMUiModelDescriptor : UiModelDescriptor<PPMUiModelController>
	{
		public PPMUiModelDescriptor(PPMUiModelController controller) : base(controller)
		{
		}

		public PPMUiModelDescriptor() { }

		protected override void InitializeComponents()
		{
			base.InitializeComponents();

			// Reading the container here is what triggers the controller's lazy creation of the
			// descriptor.
			this.Add(new UiModelGroupCustom(this.controller.DocumentListContainer), false);
		}
	}
}
