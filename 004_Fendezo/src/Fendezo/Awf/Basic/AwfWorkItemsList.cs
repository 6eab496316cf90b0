/*
 * Holds one category's bucket of work items with an optional release date; the items are written
 * as repeated WorkItem elements with no wrapper.
 */
using muitine.server.Shared.Enums.AWF;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Fendezo.Awf.Basic
{
    public class AwfWorkItemsList
    {
        [XmlAttribute]
        public string Id { get; set; }

        [XmlAttribute]
        public AwfWorkItemCategory Category { get; set; }

        [XmlElement]
        public DateTime? ReleaseDate { get; set; }

        [XmlElement("WorkItem")]
        public List<AwfWorkItem> Items { get; set; }
    }
}
