using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Customs.BD
{
    /// <summary>
    /// A command of the Fox communicator handed to a task as its data source.
    /// </summary>
    public class FoxCommunicatorCommandDescriptor : OrmEntityRow
    {
    }
}
