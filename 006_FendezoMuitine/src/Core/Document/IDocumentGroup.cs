namespace Fendezo.Muitine.Core.Document
{
    /// <summary>
    /// A part of a document that knows its document.
    /// </summary>
    public interface IDocumentGroup : IDocument
    {
        MuitineDocument Document { get; }
    }
}
