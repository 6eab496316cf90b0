namespace Fendezo.Klevas.Core.Parameters
{
    /// <summary>
    /// Who a parameter belongs to and who may change it.
    /// </summary>
    public enum ParameterAccessType
    {
        /// <summary>
        /// Each application user has their own value.
        /// </summary>
        Read,
        /// <summary>
        /// One value for the whole program; the supervisor changes it.
        /// </summary>
        SystemMaster,
        /// <summary>
        /// One value kept for the server.
        /// </summary>
        Server
    }
}
