namespace Fendezo.Muitine.ExternalOrder
{
    public class ExternalOrderOperationsRunner
    {
        public bool IsError { get; set; }

        public bool ThrowsException { get; set; }
    }
}
