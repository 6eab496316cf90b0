/*
 * Defines the filter, sort and paging settings that admin and licence requests carry to the
 * server. A FilterData holds one row-count table type and a list of FilterExpression entries; each
 * entry pairs a field condition with optional ordering, paging and main-to-reference table join
 * keys.
 */
using muitine.server.Shared.Enums.CloudHasp;
using System.Collections.Generic;

namespace Fendezo.Muitine.Core.Application.Server.CloudHasp
{
    public class FilterData
    {
        public DataTableType CountType { get; set; }
        /// <summary>
        /// Each entry carries its own logical operator, so the list is combined entry by entry
        /// rather than as one tree.
        /// </summary>
        public List<FilterExpression> Expressions { get; set; }
    }

    public class FilterExpression
    {
        public LogicOperation LogicalOperation { get; set; }
        public string Field { get; set; }
        public Operation Operation { get; set; }
        public string Value1 { get; set; }
        public string Value2 { get; set; }
        /// <summary>
        /// Defaults to true, so a new expression sorts ascending unless a caller clears it.
        /// </summary>
        public bool OrderByAscending { get; set; } = true;
        public string OrderBy { get; set; }
        public int Limit { get; set; }
        public int Offset { get; set; }
        public string MainTableKey { get; set; }
        public string ReferenceTableName { get; set; }
        public string ReferenceTableKey { get; set; }
        /// <summary>
        /// MemberwiseClone gives a shallow copy, and since every member is a string, int, bool or
        /// enum, the clone shares no mutable state with the source.
        /// </summary>
        public FilterExpression Clone()
        {
            return MemberwiseClone() as FilterExpression;
        }
    }
}
