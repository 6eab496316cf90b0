namespace Fendezo.Framework.Core.Application.DataDispatcher
{
    /// <summary>
    /// What a module data dispatcher does with the module's data.
    /// </summary>
    public enum ModuleDataDispatcherMode
    {
        /// <summary>
        /// Brings the data up to the program's version where it is behind.
        /// </summary>
        MustUpdate,
        /// <summary>
        /// Packs the tables and dispatches the data again (data administration).
        /// </summary>
        PackAndDispatch
    }
}
