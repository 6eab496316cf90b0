using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Fendezo.Muitine.Core.Document
{
    /// <summary>
    /// Spreads a text over several document items (lines of a description), filling them in
    /// order, each up to its MaxLength, without splitting a word unless it is longer than a whole
    /// line. Text that does not fit is dropped and IsTextFit is false.
    /// </summary>
    public class MuitineDocumentItemTextParser
    {
        public DocumentItemTextParserMode Mode { get; set; }

        /// <summary>
        /// The items that receive the text, in order.
        /// </summary>
        public List<DocumentItemBase<string>> TextLines { get; set; } = new List<DocumentItemBase<string>>();

        /// <summary>
        /// The text, in parts that follow each other.
        /// </summary>
        public List<string> SourceStringList { get; set; } = new List<string>();

        /// <summary>
        /// What separates the pieces in TextToDocumentItems mode.
        /// </summary>
        public string SourceDelimiter { get; set; } = " ";

        /// <summary>
        /// All of the text went into the lines.
        /// </summary>
        public bool IsTextFit { get; private set; } = true;

        public void Run()
        {
            var pieces = GetPieces();
            var joiner = Mode == DocumentItemTextParserMode.TextToDocumentItems ? SourceDelimiter ?? " " : " ";
            var queue = new Queue<string>(pieces);
            IsTextFit = true;
            foreach (var line in TextLines)
            {
                if (line == null)
                    continue;
                var maxLength = line.MaxLength;
                var text = new StringBuilder();
                while (queue.Count > 0)
                {
                    var piece = queue.Peek();
                    var needed = text.Length == 0 ? piece.Length : text.Length + joiner.Length + piece.Length;
                    if (maxLength <= 0 || needed <= maxLength)
                    {
                        if (text.Length > 0)
                            text.Append(joiner);
                        text.Append(queue.Dequeue());
                        continue;
                    }
                    if (text.Length == 0)
                    {
                        // A piece longer than a whole line is cut; the rest goes on.
                        queue.Dequeue();
                        text.Append(piece.Substring(0, maxLength));
                        var rest = new Queue<string>();
                        rest.Enqueue(piece.Substring(maxLength));
                        foreach (var other in queue)
                            rest.Enqueue(other);
                        queue = rest;
                    }
                    break;
                }
                line.Value = text.ToString();
            }
            if (queue.Count > 0)
                IsTextFit = false;
        }

        private List<string> GetPieces()
        {
            var text = string.Join(Mode == DocumentItemTextParserMode.TextToDocumentItems ? SourceDelimiter ?? " " : " ",
                (SourceStringList ?? new List<string>()).Where(item => !string.IsNullOrEmpty(item)));
            if (Mode == DocumentItemTextParserMode.TextToDocumentItems && !string.IsNullOrEmpty(SourceDelimiter))
                return text.Split(new[] { SourceDelimiter }, StringSplitOptions.RemoveEmptyEntries).ToList();
            return text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).ToList();
        }
    }
}
