using System.Text;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	/// <summary>
	/// A text box with an input mask: 9 for an optional digit, 0 for a required one, other
	/// characters stand for themselves.
	/// </summary>
	public class WinFormsMaskedTextBox : WinFormsTextBoxBase<MaskedTextBox>, IUiBindableFormattedTextBox
	{
		private string mask;

		public WinFormsMaskedTextBox(MaskedTextBox control) : base(control)
		{
			control.PromptChar = ' ';
			control.TextMaskFormat = MaskFormat.IncludeLiterals;
		}

		public string Mask
		{
			get { return mask; }
			set
			{
				mask = value;
				Control.Mask = ToWinFormsMask(value);
			}
		}

		public bool IsGoodCodeMask { get; set; }

		public bool IncludeLiteralCharacters
		{
			get { return Control.TextMaskFormat == MaskFormat.IncludeLiterals || Control.TextMaskFormat == MaskFormat.IncludePromptAndLiterals; }
			set { Control.TextMaskFormat = value ? MaskFormat.IncludeLiterals : MaskFormat.ExcludePromptAndLiterals; }
		}

		protected override object ReadValue()
		{
			OriginalText = Control.Text;
			return Control.Text.Trim();
		}

		/// <summary>
		/// Windows Forms reads '.', ',', ':' and '/' as the culture's separators; here they are the
		/// characters themselves.
		/// </summary>
		private static string ToWinFormsMask(string mask)
		{
			if (mask == null)
				return "";
			var result = new StringBuilder();
			foreach (var character in mask)
			{
				if (character == '.' || character == ',' || character == ':' || character == '/' || character == '$')
					result.Append('\\');
				result.Append(character);
			}
			return result.ToString();
		}
	}
}
