using System;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A search box of a list: LoadData is raised when the typed text should be searched.
	/// </summary>
	public interface IUiDataLoader : IUiBindableControl
	{
		event EventHandler LoadData;
	}
}
