using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Framework.Core.Reports.Office
{
	/// <summary>
	/// The form a document template is printed from; the template item's controller runs the
	/// print for it.
	/// </summary>
	public abstract class TemplatePrintAbstractCommandRunnerUiModelForm : UiModelForm
	{
	}
}
