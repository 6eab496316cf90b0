/*
 * Abstract source of text boxes for dates and date-times, each returned as a bindable text box for
 * a concrete subclass to supply.
 */
namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// Text boxes for dates.
	/// </summary>
	public abstract class UiDateTimeBoxesFactory
	{
		public abstract IUiBindableTextBox SimpleDateTextBox { get; }

		public abstract IUiBindableTextBox SimpleDateTimeTextBox { get; }

		public abstract IUiBindableTextBox DateTextBox { get; }
	}
}
