/*
 * Converts state text to AwfWorkItemState, handling two spaced labels first and otherwise matching
 * enum names exactly.
 */
using System;
using System.Linq;

namespace muitine.server.Shared.Enums.AWF
{
    public static class AwfWorkItemStateExtensions
    {
        public static AwfWorkItemState FromText(string text)
        {
            if (text == "In Progress")
            {
                return AwfWorkItemState.InProgress;
            }
            if (text == "To Do")
            {
                return AwfWorkItemState.Todo;
            }

            // No match, including null, gives the enum's default, the value zero.
            return Enum.GetValues(typeof(AwfWorkItemState)).Cast<AwfWorkItemState>().FirstOrDefault(item => item.ToString() == text);
        }
    }
}
