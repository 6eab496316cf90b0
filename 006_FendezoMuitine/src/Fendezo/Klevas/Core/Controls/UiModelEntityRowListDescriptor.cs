using System;
using System.Collections.Generic;
using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A list of the rows of an ORM table where every row is shown by its own descriptor, one
	/// under another in a scrolling panel.
	/// </summary>
	public abstract class UiModelEntityRowListDescriptor<T> : IUiModelMember where T : OrmEntityRowCore, new()
	{
		private IUiControl control;
		private IEnumerable<T> dataSource;

		public Factory Factory { get; private set; }

		public virtual void Initialize(Factory factory)
		{
			Factory = factory;
		}

		/// <summary>
		/// Initializes the list showing the given rows.
		/// </summary>
		public virtual void Initialize(Factory factory, IEnumerable<T> dataSource)
		{
			this.dataSource = dataSource;
			Initialize(factory);
		}

		/// <summary>
		/// The rows shown: the rows given to Initialize, else all rows of the table.
		/// </summary>
		protected virtual IEnumerable<T> GetData()
		{
			if (dataSource != null)
				return dataSource;
			return OrmEntityRowCore.CreateList<T>(FendezoApplication.EnvironmentCore);
		}

		/// <summary>
		/// The descriptor showing a row.
		/// </summary>
		protected abstract IUiModelDescriptor GetUiModelDescriptor(T item);

		protected virtual IUiModelController GetController(IOrmDataRow dataEngine)
		{
			return null;
		}

		/// <summary>
		/// The engine a row is read again with.
		/// </summary>
		protected virtual IDataEngine GetDataEngine(OrmEntityRowCore item)
		{
			return new DataEngine<T>(FendezoApplication.EnvironmentCore);
		}

		/// <summary>
		/// The scrolling panel the rows' controls are placed in.
		/// </summary>
		protected IUiContainer CreateControl()
		{
			IUiContainer container = Factory.UserInterface.Containers.Panel;
			container.AutoScroll = true;
			return container;
		}

		public virtual IUiControl GetControl()
		{
			return GetControl(CreateControl);
		}

		/// <summary>
		/// Places the control of every row, in order, in the container getUiContainer makes.
		/// </summary>
		protected IUiControl GetControl(Func<IUiContainer> getUiContainer)
		{
			if (control != null)
				return control;
			IUiContainer container = getUiContainer();
			container.SuspendLayout();
			List<IUiControl> rows = new List<IUiControl>();
			foreach (T item in GetData())
			{
				IUiModelDescriptor descriptor = GetUiModelDescriptor(item);
				if (descriptor == null)
					continue;
				if (descriptor.Factory == null)
					descriptor.Initialize(Factory);
				rows.Add(descriptor.GetControl());
			}
			// Docked to the top in reverse order, so the first row ends up on top.
			for (int i = rows.Count - 1; i >= 0; i--)
			{
				rows[i].UiDockStyle = UiDockStyle.Top;
				container.AddControl(rows[i]);
			}
			container.ResumeLayout();
			control = container;
			return control;
		}
	}
}
