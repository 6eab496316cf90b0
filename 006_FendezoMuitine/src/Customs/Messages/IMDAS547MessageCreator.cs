namespace Fendezo.Muitine.Customs.Messages
{
    public class IMDAS547MessageCreator
    {
        public bool IsError { get; set; }
    }
}
