/*
 * Gives the bindable controls for one AttachmentGroup: a name text box, a description edit box and
 * the attach-file row, each built on first read of its property through a Lazy field.
 * InitializeControls must run before any of these properties is read. Attaching a file re-reads
 * the name binding. GetControlByDataSource maps the "NamePlain" and "DescriptionPlain" data source
 * names to these same controls.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.IMdas.Hx;
using System;
using System.Data.Linq;
using System.Dynamic;

namespace Fendezo.Muitine.IMdas
{
	public class AttachmentUiModelController : MuitineUiModelController<AttachmentGroup>
	{
		public AttachmentUiModelController(Factory factory, AttachmentGroup dataSource):base(factory, dataSource)
		{
		}

		public AttachmentUiModelController()
		{

		}

		// LAZY

		private Lazy<IUiBindableControl> nameTextBox;
		private Lazy<IUiBindableControl> descriptionTextBox;

		public IUiBindableControl NameTextBox { get => nameTextBox.Value; }
		public IUiBindableControl DescriptionTextBox { get => descriptionTextBox.Value; }

		/// <summary>
		/// Null until AttachFileContainer is first read, because only that Lazy factory assigns it.
		/// </summary>
		public AttachFileUserControl AttachFileModel { get; private set; }

		private Lazy<IUiControl> attachFileContainer;
		public IUiControl AttachFileContainer { get => attachFileContainer.Value; }

		protected override void InitializeControls()
        {
			base.InitializeControls();

			attachFileContainer = new Lazy<IUiControl>(() =>
			{
				AttachFileModel = new AttachFileUserControl(dataSource);
				AttachFileModel.Initialize(Factory);
				// After an attach the name box re-reads its binding so it shows the data source's
				// current name.
				AttachFileModel.FileAttached += () => RefreshControls();

				var ret = AttachFileModel.GetControl();
				ret.Resizable = true;
				return ret;
			});

			nameTextBox = new Lazy<IUiBindableControl>(() =>
			{
				var ret =  GetDocumentTextBox(dataSource.name);
				ret.Caption = Lang.GetString("Pavadinimas");
				return ret;
			});

			descriptionTextBox = new Lazy<IUiBindableControl>(() => 
			{
				var ret =  GetDocumentEditBox(dataSource.description);
				ret.Caption = Lang.GetString("Aprasymas");
				ret.Resizable = true;

				ret.Size = new System.Drawing.Size(600, 42);
				return ret;
			});
		}

		private void RefreshControls()
		{
			NameTextBox.UpdateBinding();
		}

		protected override IUiModelControl GetControlByDataSource(string dataSource)
		{
			// Matching ignores case, so "nameplain" also matches; any other name gives null. The
			// same instance is passed as control and clone.
			if (dataSource.Equals("NamePlain", System.StringComparison.OrdinalIgnoreCase))
				return GetControl("FileNameTextBox", control: NameTextBox, clone: NameTextBox);
			else if (dataSource.Equals("DescriptionPlain", System.StringComparison.OrdinalIgnoreCase))
				return GetControl("DescriptionTextBox", control: DescriptionTextBox, clone: DescriptionTextBox);
			else
				return null;
		}
	}
}
