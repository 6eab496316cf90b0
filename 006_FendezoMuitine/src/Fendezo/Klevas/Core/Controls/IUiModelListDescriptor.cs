using System.Collections;
using Fendezo.Klevas.Core.Controls.Grid;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A list a form or picker can hold.
	/// </summary>
	public interface IUiModelListDescriptor
	{
		Factory Factory { get; }

		IUiList Control { get; }

		UiGridBaseContents GridContents { get; }

		void Initialize(Factory factory);

		IUiControl GetControl();

		IEnumerable GetData();

		void PerformRefreshData();
	}
}
