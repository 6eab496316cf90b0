/*
 * Abstract Muitine progress form that passes null to the Klevas ProgressUiModelForm constructor.
 */
namespace Fendezo.Muitine.Core.Controls.ProgressForm
{
	public abstract class ProgressForm : Klevas.Core.Controls.ProgressForm.ProgressUiModelForm
	{
		protected ProgressForm() : base(null)
		{

		}
	}
}
