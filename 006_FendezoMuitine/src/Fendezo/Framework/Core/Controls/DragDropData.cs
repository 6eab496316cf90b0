using System.Collections.Generic;

namespace Fendezo.Framework.Core.Controls
{
	/// <summary>
	/// What a drag started in the program carries: the paths of files.
	/// </summary>
	public class DragDropData
	{
		public List<string> FilesPaths { get; set; }
	}
}
