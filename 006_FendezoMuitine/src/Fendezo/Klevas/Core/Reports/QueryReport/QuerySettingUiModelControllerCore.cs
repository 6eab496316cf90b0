/*
 * Keeps the control factory and the data row for a settings controller. Both are set once in the
 * constructor and cannot be set from outside.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Klevas.Core.Reports.QueryReport
{
	/// <summary>
	/// The controller of a query's settings.
	/// </summary>
	public class QuerySettingUiModelControllerCore
	{
		public QuerySettingUiModelControllerCore(Factory factory, IOrmDataRow dataEngine)
		{
			Factory = factory;
			DataEngine = dataEngine;
		}

		public Factory Factory { get; private set; }

		public IOrmDataRow DataEngine { get; private set; }
	}
}
