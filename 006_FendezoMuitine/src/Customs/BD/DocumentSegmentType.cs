namespace Fendezo.Muitine.Customs.BD
{
    /// <summary>
    /// Values of the declaration's kind (Ds4).
    /// </summary>
    public static class DocumentSegmentType
    {
        /// <summary>
        /// A declaration with full data: the kind a new declaration gets by default (the customs
        /// module's _defa_ds4 starts at 0).
        /// </summary>
        public const int FullData = 0;
    }
}
