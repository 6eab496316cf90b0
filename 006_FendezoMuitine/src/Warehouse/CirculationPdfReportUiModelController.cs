/*
 * Drives the circulation report dialog over a CirculationReportProperties row: controls are built
 * lazily, the output file name follows the date interval, and the template combo box lists the
 * standard report plus user and system files. InitializeControls must run before any control
 * property is read, because the Lazy fields are null until then. Save first asks about an existing
 * file, then checks the name, directory and interval, records the chosen template and saves the
 * row.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.ComboBoxControl;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Klevas;

using Fendezo.Muitine.Core.Application;
using Fendezo.Framework.Core.Application;

namespace Fendezo.Muitine.Warehouse
{
	public class CirculationPdfReportUiModelController
		: UiModelController<CirculationReportProperties>
	{
		private Lazy<IUiBindableControl> outputFileNameViewer;
		private Lazy<IUiBindableControl> outputFileNamePicker;
		private Lazy<IUiBindableControl> openCreatedFileCheckbox;
		private Lazy<IUiBindableControl> dateFromTextBox;
		private Lazy<IUiBindableControl> dateToTextBox;
		private Lazy<IUiBindableControl> formaComboBox;


		public CirculationPdfReportUiModelController() : base() { }

		public CirculationPdfReportUiModelController(Factory factory, CirculationReportProperties dataSource) :
				base(factory, dataSource) { }


		public IUiBindableControl OutputFileNameViewer => outputFileNameViewer.Value;
		public IUiBindableControl OutputFileNamePicker => outputFileNamePicker.Value;
		public IUiBindableControl OpenCreatedFileCheckbox => openCreatedFileCheckbox.Value;
		public IUiBindableControl DateFromTextBox => dateFromTextBox.Value;
		public IUiBindableControl DateToTextBox => dateToTextBox.Value;
		public IUiBindableControl FormaComboBox => formaComboBox.Value;
		private MuitineEnvironment environment => MuitineApplication.Environment;


		protected override void InitializeControls()
		{
			base.InitializeControls();

			outputFileNameViewer = new Lazy<IUiBindableControl>(
				() =>
				{
					var control = Factory.UserInterface.TextBoxes.ViewTextBox;
					control.Width = 600;
					control.SetBinding(dataSource, "OutputFileNameOnly");
					return control;
				});

			outputFileNamePicker = new Lazy<IUiBindableControl>(
				() =>
				{
					IUiBindableControl control = Factory.UserInterface.FilePickers.SaveFileNameTextBox;
					control.Width = 600;
					control.SetBinding(dataSource, "ZipOutputFileName");
					// The picker only displays the zip file name that the row derives from the
					// interval, and IntervalChanged refreshes it; the user does not edit it here.
					control.Enabled = false;
					return control;
				});

			openCreatedFileCheckbox = new Lazy<IUiBindableControl>(
					() =>
					{
						IUiBindableControl control = Factory.UserInterface.CheckBoxes.CheckBox;
						control.Caption = Lang.GetString("OpenFile");
						control.SetBinding(dataSource, "OpenCreatedFile");
						return control;
					});

			dateFromTextBox = new Lazy<IUiBindableControl>(
					() =>
					{
						var control = Factory.UserInterface.DateTimeBoxes.SimpleDateTextBox;
						control.Width = 100;
						control.SetBinding(dataSource, "DateFrom");
						// Both date boxes share this handler, so changing either end of the
						// interval recomputes the output name.
						control.ValueChangedEvent += IntervalChanged;
						return control;
					});

			dateToTextBox = new Lazy<IUiBindableControl>(
					() =>
					{
						var control = Factory.UserInterface.DateTimeBoxes.SimpleDateTextBox;
						control.Width = 100;
						control.SetBinding(dataSource, "DateTo");
						control.ValueChangedEvent += IntervalChanged;
						return control;
					});

			formaComboBox = new Lazy<IUiBindableControl>(
					() =>
					{
						var comboBoxUiPicker = new EnumComboBoxUiModelPicker(GetComboBoxList());
						comboBoxUiPicker.Initialize(UiSystem.Instance.Factory);
						// Preselects the standard entry, which GetComboBoxList always puts first.
						comboBoxUiPicker.BindValue = "WarehouseCirculation.xlsx";
						var result = comboBoxUiPicker.GetControl() as IUiBindableControl;
						result.Width = 200;
						return result;
					});
		}

		/// <summary>
		/// Builds the template choices: the standard entry, then files from the user directory,
		/// then files from the system directory. Each file becomes an item keyed by its file name
		/// with extension and paired with a function returning the name without it. A missing
		/// directory adds nothing instead of throwing.
		/// </summary>
		private List<EnumerationItem> GetComboBoxList()
		{
			var result = new List<EnumerationItem>();
			result.Add(new EnumerationItem("WarehouseCirculation.xlsx", (object sender) => Lang.GetString("Standartine")));
			var userReportsDirectory = GetReportFullPath(environment.UserReportsDirectory);
			var systemReportsDirectory = GetReportFullPath(environment.SystemReportsDirectory);
			var userTemplateExist = Directory.Exists(userReportsDirectory);
			var systemTemplateExist = Directory.Exists(systemReportsDirectory);
			
			IEnumerable<EnumerationItem> userTemplates = new EnumerationItem[] { };
			IEnumerable<EnumerationItem> systemTemplates = new EnumerationItem[] { };
			if (userTemplateExist)
				userTemplates = Directory.GetFiles(userReportsDirectory).Select(fullName => new EnumerationItem(Path.GetFileName(fullName),
					(object sender) => Path.GetFileNameWithoutExtension(fullName)));
			
			
			if (systemTemplateExist)
				systemTemplates = Directory.GetFiles(systemReportsDirectory).Select(fullName => new EnumerationItem(Path.GetFileName(fullName),
					(object sender) => Path.GetFileNameWithoutExtension(fullName)));

			// A system entry is dropped when its Description equals that of any user entry, so a
			// user copy replaces a system file with the same Description. A system entry whose
			// Description is "WarehouseCirculation" is always dropped. User entries are not
			// filtered.
			systemTemplates = systemTemplates.Where(item =>
									!userTemplates.Any(userTemplate => item.Description == userTemplate.Description && item.Description != "WarehouseCirculation") && item.Description != "WarehouseCirculation");
			result.AddRange(userTemplates.Concat(systemTemplates));
			return result;

		}

		/// <summary>
		/// Templates live under &lt;base&gt;/WarehouseCirculation/&lt;procedure&gt;, where the last
		/// segment is the ToString of the warehouse's StorageProcedure, so each procedure has its
		/// own folder.
		/// </summary>
		private string GetReportFullPath(string initiallDirectory) => Path.Combine(initiallDirectory, "WarehouseCirculation", dataSource.Warehouse.StorageProcedure.ToString());


		private void IntervalChanged(object sender)
		{
			dataSource.SetOutputFileName();
			OutputFileNamePicker.UpdateBinding();
		}


		public override async Task Save()
		{
			await Task.CompletedTask;
			// This checks the zip name, not the Excel one. When the prompt returns 2, the method
			// returns quietly, no validation runs, and IsSaveActionSuccess is left untouched.
			if (File.Exists(dataSource.ZipOutputFileName) &&
								AlreadyExistMessageBox(Path.GetFileName(dataSource.ZipOutputFileName)) == 2)
				return;

			if (string.IsNullOrWhiteSpace(dataSource.ExcelOutputFileName))
				throw new IOException(Lang.GetString("NenurodytasFailoVardas"));

			MuitineApplication.Environment.CheckDirectory(Path.GetDirectoryName(dataSource.ExcelOutputFileName));

			// Both dates are required. Equal dates pass, because only a start later than the end
			// is rejected.
			if (dataSource.DateFrom.IsEmpty() || dataSource.DateTo.IsEmpty())
				throw new Exception(Lang.GetString("IntervalNotFullySpecified"));

			if (dataSource.DateFrom > dataSource.DateTo)
				throw new Exception(Lang.GetString("IntervalFromDateBigger"));

			// Reading FormaComboBox builds the picker if nothing has read it yet; in that case the
			// preset standard name is stored.
			DataSource.CirculationReportName = FormaComboBox.BindValue.ToString();
			dataSource.Save();
			IsSaveActionSuccess = true;
		}


		/// <summary>
		/// Shows a question-style warning using the button set named by TRN_MSGBTN_YESNO and
		/// returns the number that UiSystem.ShowWarning reports.
		/// </summary>
		internal static int AlreadyExistMessageBox(string fileName) =>
					UiSystem.ShowWarning(
							Lang.GetString("ReportAlreadyExistDoUoyWantToOverride_", fileName),
							Lang.GetString("TRN_MSGBTN_YESNO"),
							Lang.GetString("Attention"),
							UiMessageBoxIcon.Question);
	}
}
