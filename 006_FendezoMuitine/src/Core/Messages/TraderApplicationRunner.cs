using Fendezo.Muitine.Customs.Messages;

namespace Fendezo.Muitine.Core.Messages
{
    /// <summary>
    /// The connection of the EMV gateway to one customs system, with its settings.
    /// </summary>
    public class TraderApplicationRunner
    {
        public TraderApplicationRunner(CustomsSystemName system, ITraderParameters parameters)
        {
            System = system;
            Parameters = parameters;
        }

        public CustomsSystemName System { get; }

        public ITraderParameters Parameters { get; }
    }
}
