namespace Fendezo.Muitine.Core.Messages
{
    /// <summary>
    /// Where a run of the EMV system communicator was started from.
    /// </summary>
    public enum EmvSystemCommunicatorCaller
    {
        Undefined,
        Emv,
        CUSTOMS,
        SettingsForm,
        Avl000Form,
        DeclarationCreateEmvForm,
        IMDASMessageForm
    }
}
