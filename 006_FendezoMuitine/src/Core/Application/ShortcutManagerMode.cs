using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Messages;

namespace Fendezo.Muitine.Core.Application
{
	/// <summary>
	/// Naudojama nuorodoms kurti
	/// </summary>
	public enum ShortcutManagerMode
	{
		/// <summary>
		/// Kurti
		/// </summary>
		Create,
		/// <summary>
		/// Po nusiskaitymo
		/// </summary>
		AfterUpdate,
		/// <summary>
		/// Shortcut creation started by the user.
		/// </summary>
		UserCreate,
		/// <summary>
		/// Kurti tik darbalaukyje esančias nuorodas
		/// </summary>
		DesktopOnly,
		/// <summary>
		/// Kurti tik būsenos eilutėje esančias nuorodas
		/// </summary>
		TaskbarOnly
	}
}
