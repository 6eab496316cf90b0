/*
 * Models one work item for XML serialization, with its scalar data as attributes and its child
 * items, pull requests and teams as repeated elements. Items form a tree both through nested Child
 * elements and through ParentId. Version and build numbers travel as text attributes and are
 * parsed into System.Version on read, while the computed flags and Comments are never serialized.
 */
using muitine.server.Shared.Enums.AWF;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Fendezo.Awf.Basic
{
    public class AwfWorkItem
    {
        [XmlAttribute]
        public string Id { get; set; }

        [XmlAttribute]
        public AwfWorkItemType Type { get; set; }

        [XmlAttribute]
        public int No { get; set; }

        [XmlAttribute]
        public string Description { get; set; }

        [XmlAttribute]
        public string Link { get; set; }

        [XmlAttribute]
        public string AssignedTo { get; set; }

        [XmlAttribute]
        public string ParentId { get; set; }

        /// <summary>
        /// Each child is written as its own Child element directly inside this item, without a
        /// wrapping list element.
        /// </summary>
        [XmlElement("Child")]
        public List<AwfWorkItem> Children { get; set; }

        [XmlElement("Pullrequest")]
        public List<AwfLink> PullRequests { get; set; }

        [XmlElement("Teams")]
        public List<AwfLink> Teams { get; set; }

        [XmlAttribute]
        public AwfWorkItemState State { get; set; }

        [XmlAttribute]
        public DateTime PlannedDate { get; set; }

        [XmlIgnore]
        public Version Version { get; set; }

        [XmlAttribute("Version")]
        public string VersionText
        {
            get => Version?.ToString();
            set
            {
                // Version here binds to the System.Version type's static method, not to the
                // property of the same name; unparsable or null text leaves Version null.
                Version.TryParse(value, out var version);
                Version = version;
            }
        }

        [XmlAttribute]
        public decimal Priority { get; set; }

        [XmlAttribute]
        public decimal Effort { get; set; }

        [XmlIgnore]
        public Version Build { get; set; }

        [XmlAttribute("Build")]
        public string BuildText
        {
            get => Build?.ToString();
            set
            {
                // Unparsable or null Build text leaves Build null, and a null Build leaves the
                // attribute out on write.
                Version.TryParse(value, out var version);
                Build = version;
            }
        }

        [XmlAttribute]
        public string Tags { get; set; }

        [XmlAttribute]
        public int OriginalRating { get; set; }

        [XmlAttribute]
        public int OriginalPriority { get; set; }

        [XmlAttribute]
        public AwfWorkItemCategory Category { get; set; }

        [XmlIgnore]
        public bool HasChilden
        {
            get
            {
                var list = Children;
                // A null list counts the same as an empty one.
                return list == null ? false : list.Count > 0;
            }
        }

        [XmlIgnore]
        public bool IsTask => Type == AwfWorkItemType.Task;

        /// <summary>
        /// Both UserStory and BacklogItem count as user stories.
        /// </summary>
        [XmlIgnore]
        public bool IsUserStory => Type == AwfWorkItemType.UserStory || Type == AwfWorkItemType.BacklogItem;

        [XmlIgnore]
        public IEnumerable<string> Comments { get; set; }
    }
}
