/*
 * The operations an external order run can perform; the enum carries names only, no logic.
 */
namespace Fendezo.Muitine.ExternalOrder
{
    public enum ExternalOrderOperationMode
    {
        AssignPin,
        Declare,
        DeclareAuthorized,
        IssuePin,
        ProcessNotification,
        Receive,
        SendAndReceiveResponceDirect,
        SendBdDocument,
        SendBdList,
        SendToFendezo
    }
}
