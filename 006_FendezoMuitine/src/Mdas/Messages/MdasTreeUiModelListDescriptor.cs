/*
 * Wraps a TraderLog in a list-with-preview descriptor and builds the tree descriptor from it on
 * request. The edit form, edit model and splitter overrides all return null.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Muitine.Mdas.Messages
{
	public class MdasTreeUiModelListDescriptor : UiModelListWithPreviewDescriptor
	{
		private MdasUiModelTreeDescriptor listDescriptor;
		private TraderLog record;

		public MdasTreeUiModelListDescriptor(TraderLog tradLog)
		{
			this.record = tradLog;
		}

		protected override IUiForm GetEditFormControl(UiModelForm uiModel, IUiModelController controller)
		{
			return null;
		}

		protected override IUiControl GetSplitterControl()
		{
			return null;
		}

		public override UiModelBaseListDescriptor GetListDescriptor()
		{
			// Each call builds a new tree descriptor from the stored log and replaces the previous
			// one in the field.
			listDescriptor = new MdasUiModelTreeDescriptor(record);
			return listDescriptor;
		}

		protected override UiModelForm GetEditUiModelForm(IUiModelController controller)
		{
			return null;
		}
	}
}
