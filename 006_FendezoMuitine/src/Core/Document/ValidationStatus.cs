/*
 * Orders validation outcomes by severity, so a larger value means a worse result.
 */
namespace Fendezo.Muitine.Core.Document
{
    public enum ValidationStatus
    {
        OK = 0,
        PassedWithWarning = 1,
        Error = 2
    }
}
