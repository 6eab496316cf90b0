/*
 * The H47, H07 and H83 forms each supply their message number, caption and layout descriptor.
 * IMDASMessageFormDescriptor is their shared layout base: it places the declaration info box and a
 * caption built from Title and MessageType. The H47 form listens for application data changes
 * while it is open. An event from ImdasMrn547 aimed at this form starts a join. The join asks the
 * user a question and runs IMDAS547MessageCreator in a data task window. It then merges the
 * returned manifest items into the current HxDocument and refreshes the manifest list.
 */
using System;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Customs.Messages;
using Fendezo.Muitine.IMdas.Hx;
using Fendezo.Muitine.Mdas.Messages;
using Fendezo.Klevas.Core.Orm;
using System.Linq;

namespace Fendezo.Muitine.IMdas.Messages
{
	public class HX47IMDASMessageForm : IMDASMessageForm
	{
		public HX47IMDASMessageForm()
		{
			// Only the H47 form switches to the tabbed style; the other two keep the base style.
			this.UiFormStyle = UiFormStyle.Tabbed;
		}

		protected override CustomsMessageNumber CustomsMessageNumber => CustomsMessageNumber.MsgH47;

		protected override IMDASMessageFormDescriptor CreateDescriptor() => new Fendezo.Muitine.IMdas.MessageForms.HX47IMDASMessageDescriptor(this.controller);

		protected override string GetCaption() => Lang.GetString("H47Message");

		protected override void InitializeComponent()
		{
			base.InitializeComponent();
			FendezoApplication.EnvironmentCore.DataChangeRegistrator.DataChanged += OnDataChange;
		}

		public override void OnFormClosed(object sender, EventArgs args)
		{
			base.OnFormClosed(sender, args);
			FendezoApplication.EnvironmentCore.DataChangeRegistrator.DataChanged -= OnDataChange;
		}

		private void OnDataChange(DataChangeEventArgs args)
		{
			var manifestEventArgs = args as DataChangeFormEventArgs;
			// Only events aimed at this very form and raised from ImdasMrn547 are handled.
			if (manifestEventArgs != null && manifestEventArgs.Form == UiForm && manifestEventArgs.From == FromWhere.ImdasMrn547)
			{
				UiSystem.StartNew(() => ExecuteManifestItemsJoin(manifestEventArgs));
			}
		}

		private void ExecuteManifestItemsJoin(DataChangeFormEventArgs manifestEventArgs)
		{
			try
			{
				var manifestItemIds = manifestEventArgs.SelectedRows;
				if (manifestItemIds == null)
					return;
				var hxDocument = this.DataSource as HxDocument;
				if (hxDocument == null)
					return;
				// Each selected row's ilogid is parsed as an int. A value that does not parse
				// throws and lands in the catch, which shows it in an exception box.
				var ilogIds = manifestItemIds.Select(item => int.Parse(item["ilogid"].ToString())).ToList();
				int answer = UiWarnBox.Show(Lang.GetString("ArApjungtiPrekes"), Lang.GetString("TRN_MSGBTN_YESNO"), LangSys.GetString("MSG_DEMESIO"), UiMessageBoxIcon.Question, false);
				// dismiss is true only when the answer equals UiMessageBoxResult.OK; any other
				// answer passes false.
				bool dismiss = answer == (int)UiMessageBoxResult.OK;
				var mRDFManifestMessageCreator = new IMDAS547MessageCreator(ilogIds, dismiss);
				var eventArgs = new DataTaskEventArgs(Lang.GetString("ManifestoPateikimasPagalPazymet"), mRDFManifestMessageCreator, true);
				UiSystem.RunDataTaskForm(eventArgs, true);
				// Errors captured by the creator are rethrown so the catch shows them, and no
				// items are merged.
				if (mRDFManifestMessageCreator.IsError)
					throw mRDFManifestMessageCreator.Exception;
				AddManifestItems(hxDocument, mRDFManifestMessageCreator?.Result);
				// The refresh is reached through the form model's controller. If any link in that
				// chain is null or of another type, the refresh is skipped.
				var uiModelForm = this.UiForm.Model as HX47IMDASMessageForm;
				var controller = uiModelForm?.Controller;
				var modelController = controller as HxDocumentUiModelController;
				modelController?.ManifestListDescriptor?.PerformRefreshData();
				UiSystem.MainForm.SetMdiChild(this.UiForm);
			}
			catch (Exception e)
			{
				UiExceptionBox.Show(e);
			}
		}

		public void AddManifestItems(HxDocument source, HxDocument result)
		{
			var target = result;
			// This is a lazy query over source's MRNs, evaluated again in each RemoveAll. It is
			// fully used before any group is added to source.
			var mrnItems = source.Declaration.ManifestItem.SelectMany(transportList => transportList.TransportDocumentData.CustomsData);
			foreach (ManifestItemGroup transportDocumentDataGroup in target.Declaration.ManifestItem)
				transportDocumentDataGroup.TransportDocumentData.CustomsData.RemoveAll(toRemove => mrnItems.Any(checkedItem => checkedItem.mrn.Value == toRemove.mrn.Value));
			var transportItemsWhereMrnsNotEmpty = target.Declaration.ManifestItem.Where(item => item.TransportDocumentData.CustomsData.Count > 0);
			foreach (var transportDocumentDataGroup in transportItemsWhereMrnsNotEmpty)
				source.Declaration.ManifestItem.Add(transportDocumentDataGroup);
			var itemNumber = 0;
			source.Declaration.ManifestItem.ForEach(items => { items.manifestItemNumber.Value = ++itemNumber; });
		}
	}
	public class HX07IMDASMessageForm : IMDASMessageForm
	{
		protected override CustomsMessageNumber CustomsMessageNumber => CustomsMessageNumber.MsgH07;

		protected override IMDASMessageFormDescriptor CreateDescriptor() => new Fendezo.Muitine.IMdas.MessageForms.HX07IMDASMessageDescriptor(this.controller);

		protected override string GetCaption() => Lang.GetString("H07Message");
	}
	public class HX83IMDASMessageForm : IMDASMessageForm
	{
		protected override CustomsMessageNumber CustomsMessageNumber => CustomsMessageNumber.MsgH83;

		protected override IMDASMessageFormDescriptor CreateDescriptor() => new Fendezo.Muitine.IMdas.MessageForms.HX83IMDASMessageDescriptor(this.controller);

		protected override string GetCaption() => Lang.GetString("New583Message");
	}
	public class IMDASMessageFormDescriptor : UiModelDescriptor<HxDocumentUiModelController>
	{
		protected HxDocumentUiModelController hxController => this.Controller as HxDocumentUiModelController;

		public Type MessageType { get; internal set; }

		public string Title { get; internal set; }

		public IMDASMessageFormDescriptor(HxDocumentUiModelController controller) : base(controller)
		{

		}

		public IMDASMessageFormDescriptor()
		{
		}

		protected override void InitializeComponents()
		{
			base.InitializeComponents();
			base.Add(new UiModelGroupSimple(), false);
			Add(hxController.DeclarationInfoTextBox, false);
			AddMessageCaption();
		}

		private void AddMessageCaption()
		{
			Add(new UiModelGroupSeparator(), false);
			IUiBindableControl textBox = Factory.UserInterface.TextBoxes.MultilineLabel;
			// Verbatim string, so the backslash sequences reach the label literally. For example,
			// Title "Export" with a type named CTH47 gives "Export (H47)" after the prefix.
			textBox.Text = $@"\c\b{Title} ({GetMessageName()})";
			textBox.Resizable = true;
			Add(textBox, false);
			Add(new UiModelGroupSimple(), false);
		}

		private object GetMessageName()
		{
			// Without a type, the caption ends in empty parentheses. Replace removes every "CT" in
			// the name, not only a leading one.
			if (this.MessageType == null)
				return "";
			var messageName = this.MessageType.Name.Replace("CT", "").Trim();
			return messageName;
		}
	}
}
