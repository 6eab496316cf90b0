/*
 * Hosts the PPM import/export window. It chooses which exporters to offer, passes them with a
 * FolderDataSource to a tabbed controller, and sets the control's minimum size. ExportersList
 * prefers a standalone exporter getter, then the exporter from the customs module factory, and
 * otherwise lists all six document exporters; forceAllExporters skips the first two choices.
 * Closing the window raises ShowBDOnClose before the base close handling runs.
 */
namespace Fendezo.Muitine.Customs.PPMExport
{
	using System;
	using System.Collections.Generic;

	using Fendezo.Klevas;
	using Fendezo.Klevas.Core;
	using Fendezo.Klevas.Core.Controls;
	using Fendezo.Klevas.Core.Orm;
	using Fendezo.Muitine.Customs.AirWay.PpmFormat;
	using Fendezo.Muitine.Customs.Cmr.PpmFormat;
	using Fendezo.Muitine.Customs.EUR1;
	using Fendezo.Muitine.Customs.Smgs.PpmFormat;
	using Fendezo.Muitine.Customs.Tir.PpmFormat;
	using Fendezo.Muitine.Core.Application;
	using Fendezo.Muitine.Customs.Module;

	public class PPMUiModelForm : UiModelDataForm
	{
		public event EventHandler ShowBDOnClose = delegate { };

		/// <summary>
		/// Optional source of a single exporter. When it is set and exporters are not forced, it is
		/// the only exporter offered.
		/// </summary>
		private Func<PPMExporter> standalonePPMExporterGetter = null;
		private bool forceAllExporters = false;

		public PPMUiModelForm(Func<PPMExporter> standalonePPMExporterGetter = null, bool forceAllExporters = false)
		{
			this.UiFormStyle = UiFormStyle.Window;

			Text = Lang.GetString("ImportExportPPM");
			this.standalonePPMExporterGetter = standalonePPMExporterGetter;
			this.forceAllExporters = forceAllExporters;
		}

		/// <summary>
		/// Built anew on each read, so Initialize and GetController each get fresh exporter
		/// instances. For example, forceAllExporters true gives six exporters even when a getter
		/// was passed, while no getter plus a factory exporter gives a list of one.
		/// </summary>
		private List<PPMExporter> ExportersList
		{
			get
			{
				var list = new List<PPMExporter>();
				var env = MuitineApplication.Environment.CustomsModule.Factory as CustomsModuleFactory;
				PPMExporter expo = env?.GetPPMExporter();

				if(this.standalonePPMExporterGetter != null && !forceAllExporters)
				   list.Add(standalonePPMExporterGetter());
				else if(expo != null && !forceAllExporters)
					list.Add(expo);
				else
				{
					list.Add(new BdPPMExporter());
					list.Add(new AirPPMExporter());
					list.Add(new CmrPPMExporter());
					list.Add(new Eur1PPMExporter());
					list.Add(new SmgsPPMExporter());
					list.Add(new TirPPMExporter());
				}

				return list;
			}
		}

		public override void Initialize(Factory factory)
		{
			// Forms set up through Initialize use a new FolderDataSource and are not put in edit
			// mode, unlike the controller that GetController returns.
			var customController = new TabbedPPMsUiModelController(factory, new FolderDataSource(), ExportersList);
			this.Initialize(customController, false);
		}

		protected override IUiModelController GetController(Factory factory,
															OrmEntityRowCore dataSource)
		{
			return new TabbedPPMsUiModelController(factory, dataSource as FolderDataSource, ExportersList) { IsEditMode = true };
		}

		public override void OnFormClosed(object sender, EventArgs args)
		{
			this.ShowBDOnClose(this, new EventArgs());

			base.OnFormClosed(sender, args);
		}

		protected override IUiModelDescriptor GetDataDescriptor()
		{
			var desc = new TabbedPPMsUiModelDescriptor(this.Controller as TabbedPPMsUiModelController);
			desc.Initialize(this.Factory);
			return desc;
		}

		public override IUiControl GetControl()
		{
			var ctrl = base.GetControl();
			// The minimum size is fixed at 626 by 540. The form is handed to the tab controllers
			// only after the base control is built.
			ctrl.MinimumSize = new System.Drawing.Size(626, 540);
			(this.Controller as TabbedPPMsUiModelController).AssignFormToControllers();
			return ctrl;
		}
	}
}
