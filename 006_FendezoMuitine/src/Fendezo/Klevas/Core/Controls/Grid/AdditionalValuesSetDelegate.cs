using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Klevas.Core.Controls.Grid
{
	/// <summary>
	/// Sets values of a record loaded or created for a list edit before the edit form gets it.
	/// </summary>
	public delegate void AdditionalValuesSetDelegate(OrmEntityRowCore row);
}
