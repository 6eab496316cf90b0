namespace Fendezo.Muitine.Customs.Tir
{
    /// <summary>
    /// What a TIR blank kind looks like: its name.
    /// </summary>
    public class TirBlankInfo
    {
        public TirBlankInfo(string description)
        {
            Description = description;
        }

        public string Description { get; }
    }
}
