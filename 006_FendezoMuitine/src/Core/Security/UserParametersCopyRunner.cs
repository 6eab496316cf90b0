namespace Fendezo.Muitine.Core.Security
{
    public class UserParametersCopyRunner
    {
        public bool IsCompleted { get; set; }
    }
}
