/*
 * Holds a pair of source and target strings.
 */
namespace Fendezo.Muitine.Core.Application.Server
{
    public class ParametersCopyInfo
    {
        public string From { get; set; }
        public string To { get; set; }
    }
}
