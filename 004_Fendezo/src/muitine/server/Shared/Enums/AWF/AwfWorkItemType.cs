/*
 * Lists the AWF work item kinds Task, UserStory and BacklogItem, numbered 0 to 2.
 */
namespace muitine.server.Shared.Enums.AWF
{
    public enum AwfWorkItemType
    {
        Task,
        UserStory,
        BacklogItem
    }
}
