namespace Fendezo.Muitine.SVS.Data
{
    /// <summary>
    /// A company of SVS data (owner, sender, receiver, declarant).
    /// </summary>
    public class SvsCompany
    {
        public string Code { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The code and the name, as the lists show them.
        /// </summary>
        public string ToTitle()
        {
            return $"{Code} {Name}".Trim();
        }
    }
}
