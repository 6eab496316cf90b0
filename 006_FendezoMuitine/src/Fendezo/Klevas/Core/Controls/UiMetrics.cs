using System.Drawing;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// Sizes and fonts the toolkit draws with.
	/// </summary>
	public abstract class UiMetrics
	{
		public abstract Font DefaultFont { get; }
	}
}
