/*
 * Abstract source of the ribbon's building blocks, from the ribbon itself down to buttons and
 * separators, plus a context menu; a concrete subclass supplies each one through a read-only
 * property.
 */
namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// The ribbon and its parts.
	/// </summary>
	public abstract class UiToolbarsFactory
	{
		public abstract IUiRibbon Ribbon { get; }

		public abstract IUiRibbonTab RibbonTab { get; }

		public abstract IUiRibbonPanel RibbonPanel { get; }

		public abstract IUiRibbonButton RibbonButton { get; }

		public abstract IUiRibbonItem RibbonSeparator { get; }

		public abstract IUiRibbonHost RibbonHost { get; }

		public abstract IUiContextMenu ContextMenu { get; }
	}
}
