using System.Collections.Generic;
using Fendezo.Klevas.Core.Utilities;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A drop-down list bound to one value: the Key of the item chosen.
	/// </summary>
	public interface IUiItemsControl : IUiBindableControl
	{
		void SetItems(IEnumerable<EnumerationItem> items);
		EnumerationItem SelectedItem { get; }
	}
}
