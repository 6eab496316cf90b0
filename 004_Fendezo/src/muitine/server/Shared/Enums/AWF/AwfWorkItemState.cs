namespace muitine.server.Shared.Enums.AWF
{
    public enum AwfWorkItemState
    {
        Todo,
        InProgress
    }
}
