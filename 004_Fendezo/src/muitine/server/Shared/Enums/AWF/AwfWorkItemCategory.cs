namespace muitine.server.Shared.Enums.AWF
{
    /// <summary>
    /// The lists of an AwfReport, one category each.
    /// </summary>
    public enum AwfWorkItemCategory
    {
        Production,
        Beta,
        Alfa,
        Planned,
        Future,
        NotPlanned
    }
}
