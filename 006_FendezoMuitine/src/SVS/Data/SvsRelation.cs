namespace Fendezo.Muitine.SVS.Data
{
    /// <summary>
    /// The SVS document and line a goods line belongs to.
    /// </summary>
    public class SvsRelation
    {
        public int SvsDocumentId { get; set; }

        public int SvsLineId { get; set; }

        public int SvsLineNo { get; set; }
    }
}
