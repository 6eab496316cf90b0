using System.Collections.Generic;
using System.Reflection;

namespace Fendezo.Framework.Core.Reports
{
	/// <summary>
	/// A node of the data a document template is filled from: a named data object and the nodes
	/// under it.
	/// </summary>
	public class ReportTemplate
	{
		public ReportTemplate()
		{
			Children = new List<ReportTemplate>();
		}

		public ReportTemplate(string name, object dataSource) : this()
		{
			Name = name;
			DataSource = dataSource;
		}

		public string Name { get; set; }

		public object DataSource { get; set; }

		public ReportTemplate Parent { get; private set; }

		public List<ReportTemplate> Children { get; private set; }

		public ReportTemplate Add(ReportTemplate child)
		{
			child.Parent = this;
			Children.Add(child);
			return child;
		}

		/// <summary>
		/// The value of a member of the data object; a path "A.B" reads B of A.
		/// </summary>
		public object GetValue(string path)
		{
			object current = DataSource;
			foreach (string part in (path ?? "").Split('.'))
			{
				if (current == null || part.Length == 0)
					return null;
				PropertyInfo property = current.GetType().GetProperty(part, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
				if (property == null)
					return null;
				current = property.GetValue(current, null);
			}
			return current;
		}
	}
}
