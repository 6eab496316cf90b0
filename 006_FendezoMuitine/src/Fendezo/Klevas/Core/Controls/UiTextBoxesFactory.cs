/*
 * Abstract source of text boxes and labels: a concrete subclass supplies each kind through a
 * read-only property. Every property returns an IUiBindableTextBox, except MaskedTextBox, which
 * returns an IUiBindableFormattedTextBox for formatted input.
 */
namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// Text boxes and labels.
	/// </summary>
	public abstract class UiTextBoxesFactory
	{
		public abstract IUiBindableTextBox TextBox { get; }

		public abstract IUiBindableTextBox CaptionTextBox { get; }

		public abstract IUiBindableTextBox ViewTextBox { get; }

		public abstract IUiBindableTextBox UpperCaseTextBox { get; }

		public abstract IUiBindableTextBox MultilineLabel { get; }

		public abstract IUiBindableTextBox TitleTextBox { get; }

		public abstract IUiBindableTextBox PasswordTextBox { get; }

		public abstract IUiBindableTextBox EditBox { get; }

		public abstract IUiBindableFormattedTextBox MaskedTextBox { get; }

		public abstract IUiBindableTextBox DigitTextBox { get; }
	}
}
