using Fendezo.Klevas.Core.Controls;
using System.ComponentModel;

namespace Fendezo.Muitine.Core.Document
{
    /// <summary>
    /// A question a document asks the user; Cancel stays set unless the first button is chosen.
    /// </summary>
    public class QuestionEventArgs : CancelEventArgs
    {
        public QuestionEventArgs()
        {
        }

        /// <summary>
        /// Without buttons, caption and icon the warning box's own defaults are taken.
        /// </summary>
        public QuestionEventArgs(string message, string buttonsText = "\\?\\!&Ok", string caption = "", UiMessageBoxIcon icon = UiMessageBoxIcon.Warning) : base(true)
        {
            Message = message;
            ButtonsText = buttonsText;
            Caption = caption;
            Icon = icon;
        }

        public string Message { get; set; }

        /// <summary>
        /// The buttons in the warning box's button list format.
        /// </summary>
        public string ButtonsText { get; set; }

        public string Caption { get; set; }

        public UiMessageBoxIcon Icon { get; set; }
    }
}
