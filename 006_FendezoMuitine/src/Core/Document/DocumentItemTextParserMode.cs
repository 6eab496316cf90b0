namespace Fendezo.Muitine.Core.Document
{
    /// <summary>
    /// How MuitineDocumentItemTextParser splits its source text.
    /// </summary>
    public enum DocumentItemTextParserMode
    {
        /// <summary>
        /// Word by word (on white space) over the lines.
        /// </summary>
        ParseForText,

        /// <summary>
        /// Piece by piece, split on SourceDelimiter, over the lines.
        /// </summary>
        TextToDocumentItems
    }
}
