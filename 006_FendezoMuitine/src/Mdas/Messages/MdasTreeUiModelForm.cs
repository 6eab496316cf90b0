/*
 * Builds the UI model form for the message tree and opens it in dialog style.
 */
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Mdas.Messages
{
	public class MdasTreeUiModelForm : UiModelForm
	{
		public MdasTreeUiModelForm()
		{
			base.UiFormStyle = UiFormStyle.Dialog;
		}
	}
}
