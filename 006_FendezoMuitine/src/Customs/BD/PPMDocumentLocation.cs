namespace Fendezo.Muitine.Customs.BD
{
    /// <summary>
    /// Where a document's PPM files are written.
    /// </summary>
    public enum PPMDocumentLocation
    {
        /// <summary>
        /// The temporary files folder.
        /// </summary>
        Temp
    }
}
