/*
 * Shows a form listing external order documents, with a ribbon toolbar above a split view: the
 * grid is on the left and an HTML preview of the selected document's customs message is on the
 * right. GetControl builds the layout, and GetToolbar builds its buttons, which the form keeps in
 * fields. RefreshControls then enables those buttons and picks between the split view and an
 * empty-list panel, based on DataSource.IsLoaded. Each toolbar action builds an
 * ExternalOrderOperationsRunner, sets its mode and source, and runs it through
 * UiSystem.RunDataTaskForm. Afterwards the action reads the runner's error flag or result to
 * refill the grid, open a document form, or send a create request.
 */
using BitmapResources = Fendezo.Muitine.Resources.BitmapResources;
using System.Windows.Forms;
using Fendezo.Framework.Resources;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Archive;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Messages;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.Messages;
using Fendezo.Muitine.Mdas.Messages;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.TraderRegister;
using Fendezo.Muitine.TraderRegister.IE07;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using Fendezo.Muitine.Customs.Module;
using Fendezo.Muitine.Resources;

namespace Fendezo.Muitine.ExternalOrder
{
#pragma warning disable CA1416
	public class ExternalOrderUiModelForm : UiModelForm
	{
		/// <summary>
		/// Starts with an empty ExternalOrderDescriptor, so the grid binds to an empty collection
		/// until the first refresh fills it.
		/// </summary>
		public ExternalOrderUiModelForm()
		{
			UiFormStyle = UiFormStyle.AllBounds;
			Text = Lang.GetString("CCCloud");
			DataSource = new ExternalOrderDescriptor();
			CloseOnEscape = true;
		}

		public ExternalOrderDescriptor DataSource { get; set; }

		/// <summary>
		/// Drawing is suspended while the base load runs, and it is resumed in the finally block,
		/// so an exception during load cannot leave the form frozen.
		/// </summary>
		public override void OnFormLoad()
		{
			try
			{
				UiForm.SuspendDrawing();
				base.OnFormLoad();
				// A synthetic selection change sets the preview pane's starting state: with no
				// selected document that carries a customs message, the second panel is collapsed.
				GridContents_SelectedRowChanged(null, new EventArgs());
				// RefreshControls relies on the buttons and panels that GetControl and GetToolbar
				// assign, so it must run after they have been built.
				RefreshControls();
			}
			finally
			{
				UiForm.ResumeDrawing();
			}

		}


		public const string CCLOUDUI_URL = "https://ccloud.example/fe-admin";


		/// <summary>
		/// Grid wrapper for DataSource.Documents; it is created in GetDocumentsListPanel and used
		/// by every action that reads the selected rows.
		/// </summary>
		private ExternalOrderUiModelListDescriptor descriptor;


		private IUiContainer container;

		private IUiContainer emptyListPanel;

		private IUiBindableControl emptyInfoTextBox;

		private IUiSplitContainer documentsListSplitter;

		/// <summary>
		/// Lazily filled cache behind SelectedMessage; the grid selection handler reads the grid
		/// directly and does not update it.
		/// </summary>
		private ExternalOrderDocument selectedMessage;

		/// <summary>
		/// Holds the XML from the most recent GetHeadHtml call and is overwritten on every call.
		/// </summary>
		private string xmlString;

		/// <summary>
		/// Created only when the API mode is not Cloud, so it stays null in Cloud mode; readers use
		/// ?. for that reason.
		/// </summary>
		private IUiBindableControl pincontrol;

		private IUiRibbonButton newButton;

		private IUiRibbonButton cloneButton;

		private IUiRibbonButton openButton;

		private IUiRibbonButton newArrivalNotificationButton;

		private IUiRibbonButton linkButton;

		/// <summary>
		/// The LRN and MRN boxes exist only in Cloud mode, and only then does OnAtnaujintiClick
		/// read them.
		/// </summary>
		private IUiBindableTextBox lrncontrol;

		private IUiBindableTextBox mrncontrol;

		private IUiControl cont = null;

		/// <summary>
		/// The preview browser is created when the field is initialised, so DocumentBodyPreview can
		/// fill and return this same instance, and the selection handler later rewrites its text.
		/// </summary>
		private IUiWebBrowser documentBodyPreview = UiSystem.Instance.Factory.UserInterface.WebBrowsers.WebBrowser;


		public override IUiControl GetControl()
		{

			// The empty-list panel and the splitter both fill the form, and RefreshControls keeps
			// exactly one of them visible.
			var result = base.GetControl() as IUiForm;

			emptyListPanel = Factory.UserInterface.Containers.Panel;
			emptyInfoTextBox = Factory.UserInterface.TextBoxes.TitleTextBox;
			emptyInfoTextBox.ForeColor = Color.Firebrick;
			emptyInfoTextBox.Font = new Font(emptyInfoTextBox.Font, FontStyle.Bold);
			emptyInfoTextBox.Text = Lang.GetString("CCDocumentListNotLoaded");
			emptyListPanel.AddControl(emptyInfoTextBox);
			emptyListPanel.UiDockStyle = UiDockStyle.Fill;
			// Keeps the notice centred whenever the panel resizes: a 400x300 panel and a 200x20
			// text box give a location of (100, 140).
			emptyListPanel.SizeChanged += (sender, e) => emptyInfoTextBox.Location = new Point(emptyListPanel.Width / 2 - emptyInfoTextBox.Width / 2,
				emptyListPanel.Height / 2 - emptyInfoTextBox.Height / 2);

			documentsListSplitter = Factory.UserInterface.Containers.SplitControl;
			documentsListSplitter.Initialize();
			documentsListSplitter.IsHorizontalOrientation = false;
			documentsListSplitter.UiDockStyle = UiDockStyle.Fill;
			// GetDocumentsListPanel must run before DocumentBodyPreview and before any selection
			// event, because both of those read the descriptor it assigns.
			documentsListSplitter.UiPanel1 = GetDocumentsListPanel();
			documentsListSplitter.UiPanel1.UiDockStyle = UiDockStyle.Fill;
			documentsListSplitter.UiPanel2 = DocumentBodyPreview();
			documentsListSplitter.UiPanel2.UiDockStyle = UiDockStyle.Fill;
			documentsListSplitter.UiPanel1AutoScroll = false;
			var toolbar = GetToolbar();
			toolbar.UiDockStyle = UiDockStyle.Top;
			documentsListSplitter.UiDockStyle = UiDockStyle.Fill;
			result.AddControl(documentsListSplitter);
			result.AddControl(emptyListPanel);

			// The toolbar is added last and docked Top, so the fill-docked splitter and empty
			// panel take the space that remains below it.
			result.AddControl(toolbar);

			return result;
		}

		private void RefreshControls()
		{
			// Both branches toggle the same set of controls in opposite directions. openButton is
			// not part of this set and stays enabled either way.
			if (DataSource.IsLoaded)
			{
				documentsListSplitter.Visible = true;
				newButton.Enabled = true;
				cloneButton.Enabled = true;
				newArrivalNotificationButton.Enabled = true;
				linkButton.Enabled = true;
				emptyListPanel.Visible = false;
			}
			else
			{
				documentsListSplitter.Visible = false;
				newButton.Enabled = false;
				cloneButton.Enabled = false;
				newArrivalNotificationButton.Enabled = false;
				linkButton.Enabled = false;
				emptyListPanel.Visible = true;
			}
		}

		private IUiContainer GetDocumentsListPanel()
		{

			container = Factory.UserInterface.Containers.Panel;
			// The descriptor wraps DataSource.Documents. Refreshes later go through
			// DataSource.FillFrom and then notify this grid, which then shows the new rows.
			descriptor = new ExternalOrderUiModelListDescriptor(DataSource.Documents);
			descriptor.Initialize(Factory);
			descriptor.GridContents.SelectedRowChanged += GridContents_SelectedRowChanged;
			cont = descriptor.GetControl();
			cont.UiDockStyle = UiDockStyle.Fill;
			container.AddControl(cont);

			return container;
		}

		private void GridContents_SelectedRowChanged(object record, EventArgs e)
		{
			// The record argument is ignored; the current selection is read from the descriptor's
			// control, so the call from OnFormLoad with null works the same way.
			var message = descriptor.Control.SelectedObject as ExternalOrderDocument;
			if (message?.CustomsMessage != null)
			{
				var aa = "";
				if (message != null)
					aa = GetHeadHtml(message);
				else
					aa = "";

				// Any exception while setting the browser text or refreshing the splitter is
				// swallowed, leaving the previous preview in place.
				try
				{
					documentBodyPreview.DocumentText = aa;
					documentsListSplitter.Panel2Collapsed = false;
					documentsListSplitter.Refresh();
				}
				catch
				{
				}
			}
			else
			{
				documentsListSplitter.Panel2Collapsed = true;
			}
		}

		public ExternalOrderDocument SelectedMessage
		{
			// When nothing has been cached yet, falls back to the first document, or to null for
			// an empty list. A non-null result is kept for later reads.
			get { return selectedMessage ?? (selectedMessage = DataSource.Documents.FirstOrDefault()); }
			private set { selectedMessage = value; }
		}

		private IUiWebBrowser DocumentBodyPreview()
		{
			documentBodyPreview.DocumentText = GetHeadHtml(SelectedMessage);
			return documentBodyPreview;
		}

		/// <summary>
		/// Returns an empty string for a null record or a record without a customs message;
		/// otherwise it returns the message rendered to HTML through an XSLT stylesheet.
		/// </summary>
		private string GetHeadHtml(ExternalOrderDocument record)
		{
			var documentText = "";
			if (record != null)
			{
				if (record.CustomsMessage != null)
				{
					xmlString = CustomsSystem.ToXmlString(record.CustomsMessage, true);
					string xslt;
					string emvSystemDir = MuitineApplication.Environment.EmvModule.EmvSystemDirectory;
					// NCTS and NCTS_K both use ncts.xslt; every other system, including NTKS,
					// falls through to mdas.xslt.
					if (record.CustomsMessage.Info.System == CustomsSystemName.NCTS)
						xslt = Path.Combine(MuitineApplication.Environment.EmvModule.XsltDirectory, "ncts.xslt");
					else
					if (record.CustomsMessage.Info.System == CustomsSystemName.NCTS_K)
						xslt = Path.Combine(MuitineApplication.Environment.EmvModule.XsltDirectory, "ncts.xslt");
					else
					if (record.CustomsMessage.Info.System == CustomsSystemName.NTKS)
						xslt = Path.Combine(MuitineApplication.Environment.EmvModule.XsltDirectory, "mdas.xslt");
					else
						xslt = Path.Combine(MuitineApplication.Environment.EmvModule.XsltDirectory, "mdas.xslt");
					using (TextReader tr = new StringReader(xmlString))
					{
						using (XmlReader xmlReader = XmlReader.Create(tr))
						{
							// The transformer takes the stylesheet path and the EMV system
							// directory, then reads the freshly serialised XML through the reader;
							// Result is read only after Run.
							var tranformator = new MessageTranformator(MuitineApplication.Environment);
							tranformator.SetTransform(xslt, emvSystemDir);
							tranformator.SetSource(xmlReader);
							tranformator.Run();
							documentText = tranformator.Result;
						}
					}
				}
				// Every occurrence of the literal marker is removed from the output, including
				// from the empty string when there was no message.
				documentText = documentText.Replace("ATTH", "");
			}
			return documentText;
		}

		private IUiRibbon GetToolbar()
		{
			var container = Factory.UserInterface.Toolbars.Ribbon;
			IUiRibbonButton nextButton;
			try
			{

				container.CaptionBarVisible = false;
				container.Size = new Size(600, 90);
				container.UiDockStyle = UiDockStyle.Top;
				container.CaptionBarVisible = false;
				var tab = Factory.UserInterface.Toolbars.RibbonTab;
				container.UiTabs.Add(tab);
				var panel = Factory.UserInterface.Toolbars.RibbonPanel;
				panel.Text = Lang.GetString("CCUzsakymas");
				tab.UiPanels.Add(panel);

				var mainPanel = Factory.UserInterface.Containers.Panel;
				var b = Factory.UserInterface.Toolbars.RibbonHost;
				mainPanel.AutoSize = false;
				mainPanel.BackColor = Color.Transparent;

				// The toolbar's search input depends on the API mode: Cloud gets LRN and MRN
				// boxes, and any other mode gets a PIN box. In both cases Enter triggers a
				// refresh.
				if (MuitineApplication.Environment.ExternalOrderModule.ApiMode == ExternalOrderApiMode.Cloud)
				{
					lrncontrol = Factory.UserInterface.TextBoxes.TextBox;
					lrncontrol.Width = 150;
					lrncontrol.Caption = "LRN";
					lrncontrol.UiDockStyle = UiDockStyle.Left;
					lrncontrol.KeyUpped += LrnMrnKeyPress;

					mrncontrol = Factory.UserInterface.TextBoxes.TextBox;
					mrncontrol.Width = 150;
					mrncontrol.Caption = "MRN";
					mrncontrol.UiDockStyle = UiDockStyle.Left;
					mrncontrol.KeyUpped += LrnMrnKeyPress;

					mainPanel.AddControl(mrncontrol);
					mainPanel.AddControl(lrncontrol);
					// The host panel's size is the sum of the two box widths, so both boxes fit
					// side by side inside the ribbon host.
					mainPanel.Size = new Size(lrncontrol.Width + mrncontrol.Width, mrncontrol.Height);
				}
				else
				{
					var pinLabel = Factory.UserInterface.TextBoxes.CaptionTextBox;
					pinLabel.Text = "PIN:";
					pinLabel.BackColor = Color.Transparent;
					pinLabel.UiDockStyle = UiDockStyle.Left;
					pinLabel.UiPadding = new UiPadding(3);
					pincontrol = Factory.UserInterface.TextBoxes.TextBox;
					pincontrol.Width = 150;
					pincontrol.Caption = "PIN";
					pincontrol.UiDockStyle = UiDockStyle.Left;
					pincontrol.KeyUpped += PinKeyPress;
					mainPanel.AddControl(pincontrol);
					mainPanel.AddControl(pinLabel);
					mainPanel.Size = new Size(pinLabel.Width + pincontrol.Width, pincontrol.Height);
				}

				// The host places the input panel inside the ribbon at (0, 20), next to the
				// refresh and portal buttons.
				b.UiControl = mainPanel;
				b.Location = new Point(0, 20);

				var refreshButton = GetButton(BitmapResources.RefreshData, Lang.GetString("Atnaujinti"),
					Lang.GetString("Atnaujinti"), () => OnAtnaujintiClick());
				// Both variants open RunWebPortal; only the caption differs, and RunWebPortal
				// chooses the target address by mode.
				if (MuitineApplication.Environment.ExternalOrderModule.ApiMode == ExternalOrderApiMode.Cloud)
					linkButton = GetButton(Fendezo.Muitine.Resources.BitmapResources.InternetLarge, "CCloud", "CCloud", () => RunWebPortal());
				else
					linkButton = GetButton(Fendezo.Muitine.Resources.BitmapResources.InternetLarge, Lang.GetString("Uzsakymas"), Lang.GetString("Uzsakymas"), () => RunWebPortal());

				panel.UiItems.Add(b);
				panel.UiItems.Add(refreshButton);
				panel.UiItems.Add(linkButton);

				if (MuitineApplication.Environment.IsAuthorizedTraderMode)
				{
					// No action is passed, so this button only opens its drop-down. Its entries
					// appear only for the modules that are active, and with neither active it is
					// added empty.
					var registersButton = GetButton(
						BitmapResources.PropertiesHH,
						LangSys.GetString("KlevasWebCRMActions"),
						LangSys.GetString("KlevasWebCRMActions")
					);
					registersButton.UiStyle = UiRibbonButtonStyle.DropDownToolbarButton;

					if (MuitineApplication.Environment.TraderModule.IsActive)
					{
						nextButton = GetButton(BitmapResources.empty, Lang.GetString("IgaliotoGavejoRegistras"),
							Lang.GetString("IgaliotoGavejoRegistras"), () => RunAuthorizedTraderList());
						nextButton.UiMinSizeMode = UiRibbonElementSizeMode.Compact;
						nextButton.UiMaxSizeMode = UiRibbonElementSizeMode.Medium;
						registersButton.UiDropDownItems.Add(nextButton);
					}
					if (MuitineApplication.Environment.EmvModule.IsActive)
					{
						nextButton = GetButton(BitmapResources.empty, Lang.GetString("MdasPranesimai"), Lang.GetString("MdasPranesimai"), (Action) (() => this.RunEmvList()));
						nextButton.UiMinSizeMode = UiRibbonElementSizeMode.Compact;
						nextButton.UiMaxSizeMode = UiRibbonElementSizeMode.Medium;
						registersButton.UiDropDownItems.Add(nextButton);
					}

					panel.UiItems.Add(registersButton);
				}

				var bdPanel = UiSystem.Instance.Factory.UserInterface.Toolbars.RibbonPanel;
				bdPanel.Text = Lang.GetString("BdParametrai");
				var ie07Panel = UiSystem.Instance.Factory.UserInterface.Toolbars.RibbonPanel;
				ie07Panel.Text = Lang.GetString("AtvykimoPranesimas");

				tab.UiPanels.Add(bdPanel);
				tab.UiPanels.Add(ie07Panel);

				newButton = GetButton(BitmapResources.NewDocument, Lang.GetString("Naujas"), Lang.GetString("Naujas"), () => CreateNewBd());
				cloneButton = GetButton(BitmapResources.CloneDocument, Lang.GetString("NaujasPagalPasirinktus"), Lang.GetString("NaujasPagalPazymetusFull"), () => CreateNewByOldBd());
				openButton = GetButton(BitmapResources.EditDocument, Lang.GetString("Atidaryti"), Lang.GetString("Atidaryti"), () => EditBd());
				newArrivalNotificationButton = GetButton(BitmapResources.NewDocument, Lang.GetString("NaujasIe07"), Lang.GetString("NaujasNtksAtvykimoPranesimas"), () => CreateNewArrivalNotification());
				// In Edeclare mode, when the PIN box is blank at build time, the document panel
				// starts out not editable.
				if ((MuitineApplication.Environment.ExternalOrderModule.ApiMode == ExternalOrderApiMode.Edeclare &&
					 string.IsNullOrWhiteSpace(pincontrol?.Text)))
					bdPanel.IsEditMode = false;

				bdPanel.UiItems.Add(newButton);
				bdPanel.UiItems.Add(cloneButton);
				// The open-document button is placed on the panel only in Cloud mode.
				if (MuitineApplication.Environment.ExternalOrderModule.ApiMode == ExternalOrderApiMode.Cloud)
					bdPanel.UiItems.Add(openButton);
				ie07Panel.UiItems.Add(newArrivalNotificationButton);

			}
			catch (Exception exp)
			{
				UiExceptionBox.Show(exp);
			}
			return container;
		}
		/// <summary>
		/// Opens the authorized trader register archive as an MDI child through the trader module's
		/// factory; the factory receives a delegate, so the form is built by the factory.
		/// </summary>
		private void RunAuthorizedTraderList()
		{
			var environ = MuitineApplication.Environment;
			(environ.TraderModule.Factory as TraderRegisterModuleFactory).ShowMdiForm(() =>
			 new ArchiveListUiModelForm<ie07_1>(
				 ArchiveKind.IgaliotasGavejas,
				 args => new MuitineDocumentCollectionUiModelForm(args),
				 (formGetter) => new IE07ListUiModelDescriptor(formGetter),
				 "",
				 0
			 ));
		}
		/// <summary>
		/// Opens the MDAS trader log list as an MDI child through the customs module's factory.
		/// </summary>
		private void RunEmvList()
		{
			((CustomsModuleFactory)MuitineApplication.Environment.CustomsModule.Factory).ShowMdiForm(() =>
				new MdasListUiModelForm<TraderLog>()
			);
		}

		/// <summary>
		/// Refreshes only when the key event reports Enter; other keys and event args of another
		/// type are ignored.
		/// </summary>
		private void PinKeyPress(object sender, EventArgs e)
		{
			var KeyArgs = e as KeyPressedEventArgs;
			if (KeyArgs?.KeyPressedChar == "Enter")
				OnAtnaujintiClick();
		}

		private void LrnMrnKeyPress(object sender, EventArgs e)
		{
			var KeyArgs = e as KeyPressedEventArgs;
			if (KeyArgs?.KeyPressedChar == "Enter")
				OnAtnaujintiClick();
		}

		/// <summary>
		/// Runs the notification-processing operation for the first selected document, then on
		/// success opens the ARS storage list in view mode.
		/// </summary>
		private async void CreateNewArrivalNotification()
		{
			try
			{
				var selectedDocuments = descriptor?.GetSelectedRows()?.Cast<ExternalOrderDocument>();
				// Only a null result counts as "no rows". An empty selection passes this check,
				// and FirstOrDefault then puts a single null entry in LrnList.
				if (selectedDocuments == null)
					throw new ExternalOrderException(Lang.GetString("NeraPazymetuIrasu"));

				var externalRunner = new ExternalOrderOperationsRunner(MuitineApplication.Environment);
				// The PIN comes from DataSource.Pin, the value kept from the last load, and not
				// from the PIN box as the document commands use.
				var source = new ExternalOrderDescriptor {Pin = DataSource.Pin};
				externalRunner.Source = source;
				externalRunner.LrnList = new List<ExternalOrderDocument> { selectedDocuments.FirstOrDefault() };
				externalRunner.Mode = ExternalOrderOperationMode.ProcessNotification;

				var args = new DataTaskEventArgs(Lang.GetString("NaujasNtksAtvykimoPranesimas"), externalRunner, true);
				UiSystem.RunDataTaskForm(args, true);
				await Task.CompletedTask;
				if (!externalRunner.IsError)
				{
					MuitineDocumentCollectionUiModelForm.OpenOrActivate(new MuitineDocumentEditArgs
					{
						DocumentKind = MuitineDocumentType.ARS,
						DocumentLocation = MuitineDocumentLocation.Storage,
						Mode = DocumentEngineMode.View
					});
				}
			}
			catch (Exception exp)
			{
				UiExceptionBox.Show(exp);
				return;
			}
		}

		/// <summary>
		/// An empty source array tells the shared routine to declare a brand-new document instead
		/// of cloning selected ones.
		/// </summary>
		private async void CreateNewBd()
		{
			await RunNewOrClonedBdDocumentForm(new ExternalOrderDocument[0]);
		}

		/// <summary>
		/// Declares a document from the given source records, and then either sends a create
		/// request to the external order module (authorized trader mode) or opens the result as an
		/// editable draft.
		/// </summary>
		private async Task RunNewOrClonedBdDocumentForm(IEnumerable<ExternalOrderDocument> sourceRecords)
		{
			var externalRunner = new ExternalOrderOperationsRunner(MuitineApplication.Environment);
			externalRunner.Source = new ExternalOrderDescriptor();
			externalRunner.Source.Pin = pincontrol?.Text;
			externalRunner.LrnList = sourceRecords;
			if (MuitineApplication.Environment.IsAuthorizedTraderMode)
				externalRunner.Mode = ExternalOrderOperationMode.DeclareAuthorized;
			else
				externalRunner.Mode = ExternalOrderOperationMode.Declare;
			var args = new DataTaskEventArgs(Lang.GetString("NaujasBendrasisDokumentas"), externalRunner, true);
			UiSystem.RunDataTaskForm(args, true);
			// When the operation reports an error, the method stops here, and Source.BD is never
			// read.
			if (externalRunner.IsError)
				return;
			await Task.CompletedTask;
			var resultDocument = externalRunner.Source.BD;
			var editArgs = new MuitineDocumentEditArgs
			{
				DocumentLocation = MuitineDocumentLocation.Draft,
				Mode = DocumentEngineMode.Edit,
				Source = new MuitineDocumentEditArgs
				{
					DocumentKind = resultDocument.DocumentKind,
					DataSource = resultDocument
				}
			};

			// The request text is a quoted, comma-separated line; double braces in the
			// interpolated string produce literal braces. For D07 "A" and registration number "B",
			// the string is "A","B","", {^}.
			if (MuitineApplication.Environment.IsAuthorizedTraderMode)
				(MuitineApplication.Environment.ExternalOrderModule.Factory as ExternalOrderModuleFactory).PerformExternalOrderBdCreateRequest
					($"\"{resultDocument.Header.D07.D07}\",\"{resultDocument.Header.D07.RegistrationNumber}\",\"\", {{^}}");
			else
				MuitineDocumentCollectionUiModelForm.OpenOrActivate(editArgs);
		}


		private void EditBd()
		{
			// Only the first selected row is passed to the descriptor for editing; with no
			// descriptor the call is skipped.
			descriptor?.EditCurrentDocument(descriptor?.GetSelectedRows()?.Cast<ExternalOrderDocument>()?.FirstOrDefault());
		}

		/// <summary>
		/// Clones from every selected row. A null selection raises an error that the catch below
		/// shows, together with any failure from the shared routine.
		/// </summary>
		private async void CreateNewByOldBd()
		{
			try
			{
				var selectedDocuments = descriptor?.GetSelectedRows()?.Cast<ExternalOrderDocument>();
				if (selectedDocuments == null)
					throw new ExternalOrderException(Lang.GetString("NeraPazymetuIrasu"));
				await RunNewOrClonedBdDocumentForm(selectedDocuments);
			}
			catch (Exception exp)
			{
				UiExceptionBox.Show(exp);
			}
		}

		/// <summary>
		/// Reloads the document list from the external source. Cloud mode filters by any non-blank
		/// LRN and MRN; other modes pass the PIN. The grid and buttons are then refreshed.
		/// </summary>
		private async void OnAtnaujintiClick()
		{
			var externalRunner = new ExternalOrderOperationsRunner(MuitineApplication.Environment);
			externalRunner.Source = new ExternalOrderDescriptor();
			if (MuitineApplication.Environment.ExternalOrderModule.ApiMode == ExternalOrderApiMode.Cloud)
			{
				if (!string.IsNullOrWhiteSpace(lrncontrol.Text))
					externalRunner.Source.Lrn = lrncontrol.Text;
				if (!string.IsNullOrWhiteSpace(mrncontrol.Text))
					externalRunner.Source.Mrn = mrncontrol.Text;
			}
			else
			{
				externalRunner.Source.Pin = pincontrol?.Text;
			}

			externalRunner.Mode = ExternalOrderOperationMode.Receive;
			// The stored load error is cleared before the run; the error that is shown comes from
			// the runner's own fresh descriptor.
			DataSource.LoadException = null;
			var args = new DataTaskEventArgs(Lang.GetString("VykstaPranesimuAtnaujinimas"), externalRunner, true);
			UiSystem.RunDataTaskForm(args, true);
			await Task.CompletedTask;

			if (externalRunner.Source.LoadException != null)
				UiExceptionBox.Show(externalRunner.Source.LoadException);
			// Grid population is suspended during FillFrom and then resumed with a single
			// list-updated notification, so the grid redraws once instead of once per copied item.
			try
			{
				UiForm.SuspendDrawing();
				descriptor.GridContents.SuspendPopulateControl();
				DataSource.FillFrom(externalRunner.Source);
			}
			finally
			{
				descriptor.GridContents.ResumePopulateControl();
				descriptor.GridContents.PerformNotifyListUpdated();
				UiForm.ResumeDrawing();
			}
			// Runs after the fill so the buttons and the visible panel follow the new IsLoaded
			// state.
			RefreshControls();
		}

		private void RunWebPortal()
		{
			// Cloud mode always opens the fixed constant; other modes open the URL carried by the
			// loaded data.
			if (MuitineApplication.Environment.ExternalOrderModule.ApiMode == ExternalOrderApiMode.Cloud)
				RunDefaultBrowser(CCLOUDUI_URL);
			else
				RunDefaultBrowser(DataSource.Url);
		}

		private void RunDefaultBrowser(string uri)
		{
			try
			{
				Fendezo.Klevas.Core.Application.UiSystem.OpenAddress(uri);
			}
			catch (Win32Exception ex)
			{
				// A Win32Exception is shown only for this one error code; Win32 errors with any
				// other code are ignored without notice.
				if (ex.ErrorCode == -2147467259)
					UiExceptionBox.Show(ex);
			}
			catch (Exception ex)
			{
				UiExceptionBox.Show(ex);
			}
		}

		/// <summary>
		/// Creates a large ribbon button. With a null bitmap it has no image, and with a null
		/// action it has no click handler, as for the drop-down parent button.
		/// </summary>
		private IUiRibbonButton GetButton(Bitmap bitmap, string caption, string tooltip, Action action = null)
		{
			var newButton = Factory.UserInterface.Toolbars.RibbonButton;
			newButton.UiMinSizeMode = UiRibbonElementSizeMode.Large;
			newButton.UiMaxSizeMode = UiRibbonElementSizeMode.Large;
			if (bitmap != null)
			{
				// MakeTransparent changes the passed bitmap itself, turning its white pixels
				// transparent before the 24-pixel and 16-pixel thumbnails are taken from it.
				bitmap.MakeTransparent(Color.White);
				newButton.Image = bitmap.GetThumbnailImage(24, 24, null, IntPtr.Zero);
				newButton.SmallImage = bitmap.GetThumbnailImage(16, 16, null, IntPtr.Zero);
			}

			if (action != null)
				newButton.Click += (sender, e) => action();
			newButton.ToolTipText = tooltip;
			newButton.Text = caption;
			return newButton;
		}

	}
}
#pragma warning restore CA1416 // Validate platform compatibility
