namespace Fendezo.Framework.Core.Documents
{
    /// <summary>
    /// One bindable value of a document: what the controls bind to and refresh from.
    /// </summary>
    public interface IDocumentItem
    {
        object ValueObject { get; set; }

        /// <summary>
        /// Set when the value changed since the controls last read it.
        /// </summary>
        bool MustUpdate { get; }

        bool TabStop { get; set; }

        bool IsVisible { get; set; }

        /// <summary>
        /// The user may change the value.
        /// </summary>
        bool IsEditable { get; set; }

        /// <summary>
        /// Width in pixels of the control the form gave the item.
        /// </summary>
        int PixelLength { get; set; }

        /// <summary>
        /// One-shot flag: the next validation pass only clears it.
        /// </summary>
        bool SkipValidation { get; set; }

        void PerformFullValidation();
    }
}
