using System;
using System.Drawing;
using Fendezo.Klevas.Core.Controls.Grid;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A list beside the preview of its selected record: the list (GetListDescriptor) in the
	/// first panel of a split container, the record's preview descriptor in the second, made
	/// again whenever the selection changes.
	/// </summary>
	public abstract class UiModelListWithPreviewDescriptor : IUiModelMember
	{
		private IUiControl control;

		public Factory Factory { get; private set; }

		public UiModelBaseListDescriptor ListDescriptor { get; private set; }

		public IUiSplitContainer SplitContainer { get; private set; }

		/// <summary>
		/// The panel the preview is placed in.
		/// </summary>
		public UiModelPreviewContainer PreviewContainer { get; private set; }

		/// <summary>
		/// The preview panel keeps its width when the container is resized.
		/// </summary>
		public bool IsPreviewFixed { get; set; }

		public int InitialPreviewWidth { get; set; }

		/// <summary>
		/// How the control docks in its parent; None leaves it as made.
		/// </summary>
		public UiDockStyle UiDockStyle { get; set; }

		public abstract UiModelBaseListDescriptor GetListDescriptor();

		public virtual void Initialize(Factory factory)
		{
			Factory = factory;
			ListDescriptor = GetListDescriptor();
			ListDescriptor.Initialize(factory);
			SplitContainer = Factory.UserInterface.Containers.SplitControl;
			PreviewContainer = new UiModelPreviewContainer(Factory.UserInterface.Containers.Panel);
			InitializeComponent();
		}

		protected virtual void InitializeComponent()
		{
		}

		public virtual IUiControl GetControl()
		{
			if (control != null)
				return control;
			IUiControl listControl = ListDescriptor.GetControl();
			listControl.UiDockStyle = UiDockStyle.DockFill;
			IUiControl splitter = GetSplitterControl();
			if (splitter == null)
			{
				control = listControl;
				if (UiDockStyle != UiDockStyle.None)
					control.UiDockStyle = UiDockStyle;
				return control;
			}
			SplitContainer.UiPanel1 = listControl;
			PreviewContainer.Control.UiDockStyle = UiDockStyle.DockFill;
			SplitContainer.UiPanel2 = PreviewContainer.Control;
			if (IsPreviewFixed)
				SplitContainer.IsFirstPanelFixed = false;
			if (InitialPreviewWidth > 0 && SplitContainer.Width > InitialPreviewWidth)
				SplitContainer.TrySetSplitterDistance(SplitContainer.Width - InitialPreviewWidth);
			ListDescriptor.GridContents.SelectedRowChanged += (sender, e) => ShowPreview();
			ShowPreview();
			control = splitter;
			if (UiDockStyle != UiDockStyle.None)
				control.UiDockStyle = UiDockStyle;
			return control;
		}

		/// <summary>
		/// The control holding the list and the preview; null shows the list alone.
		/// </summary>
		protected virtual IUiControl GetSplitterControl()
		{
			return SplitContainer;
		}

		/// <summary>
		/// The form a record is edited in from the preview.
		/// </summary>
		protected virtual UiModelForm GetEditUiModelForm(IUiModelController controller)
		{
			return null;
		}

		protected virtual IUiForm GetEditFormControl(UiModelForm uiModel, IUiModelController controller)
		{
			return uiModel?.GetControl() as IUiForm;
		}

		/// <summary>
		/// Shows the preview of the selected record; a record with no preview descriptor leaves
		/// the panel as it is.
		/// </summary>
		protected void ShowPreview()
		{
			object data = ListDescriptor.GridContents.SelectedRow?.Data;
			IUiModelDescriptor descriptor = data == null ? null : ListDescriptor.GetPreviewDescriptor(data);
			if (descriptor == null)
				return;
			IUiContainer panel = PreviewContainer.Control;
			panel.SuspendLayout();
			panel.Clear();
			descriptor.Initialize(Factory);
			IUiControl preview = descriptor.GetControl();
			preview.UiDockStyle = UiDockStyle.DockFill;
			panel.AddControl(preview);
			panel.ResumeLayout();
		}
	}
}
