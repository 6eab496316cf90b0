using System;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A window.
	/// </summary>
	public interface IUiWindow : IUiForm
	{
	}
}
