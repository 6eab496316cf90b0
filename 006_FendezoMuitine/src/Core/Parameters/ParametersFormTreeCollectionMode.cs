namespace Fendezo.Muitine.Core.Parameters
{
    /// <summary>
    /// What the parameters tree is made for.
    /// </summary>
    public enum ParametersFormTreeCollectionMode
    {
        /// <summary>
        /// The parameters window: the user's, the program's and the server's parameters.
        /// </summary>
        Parameters
    }
}
