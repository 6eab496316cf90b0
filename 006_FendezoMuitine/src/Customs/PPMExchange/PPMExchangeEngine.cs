namespace Fendezo.Muitine.Customs.PPMExchange
{
    public class PPMExchangeEngine
    {
        public bool IsError { get; set; }
    }
}
