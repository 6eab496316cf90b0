/*
 * Converts type text to AwfWorkItemType, mapping Product Backlog Item to BacklogItem and otherwise
 * matching enum names exactly.
 */
using System;
using System.Linq;

namespace muitine.server.Shared.Enums.AWF
{
    public static class AwfWorkItemTypeExtensions
    {
        public static AwfWorkItemType FromText(string text)
        {
            if (text == "Product Backlog Item")
            {
                return AwfWorkItemType.BacklogItem;
            }

            // Unknown or null text gives the default value zero.
            return Enum.GetValues(typeof(AwfWorkItemType)).Cast<AwfWorkItemType>().FirstOrDefault(item => item.ToString() == text);
        }
    }
}
