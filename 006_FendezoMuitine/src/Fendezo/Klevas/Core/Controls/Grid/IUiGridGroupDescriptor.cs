using System.Collections;

namespace Fendezo.Klevas.Core.Controls.Grid
{
	/// <summary>
	/// A group of a grouped list: its caption row shows Description, the records it enumerates
	/// follow it.
	/// </summary>
	public interface IUiGridGroupDescriptor : IEnumerable
	{
		string Description { get; }
	}
}
