namespace Fendezo.Muitine.Dtar
{
    /// <summary>
    /// Links a DTAR goods line with the goods item of the declaration made from it.
    /// </summary>
    public class DtarBdMap
    {
        public DtarBdMap(DtarDetail dtarRecord)
        {
            DtarRecord = dtarRecord;
        }

        public DtarDetail DtarRecord { get; }

        /// <summary>
        /// Reads the linked line again, after it was edited.
        /// </summary>
        public void Update()
        {
            DtarRecord?.Reload();
        }
    }
}
