/*
 * Keeps synchronization state for XML storage: group-wide settings and time at the top, then one
 * CustomsSystem element per system with its own time and ticket data. SynchronizeCaller is
 * runtime-only and never serialized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Fendezo.Muitine.Core.Messages
{
    [Serializable]
    public class EmvSynchronizeInfo
    {
        /// <summary>
        /// Parodo kas iškvietė sinchronizavimosi informacijos atnaujinimą
        /// </summary>
        [XmlIgnore]
        public EmvAutomaticUpdateMode SynchronizeCaller { get; set; }

        /// <summary>
        /// Parodo, ar reikia automatiškai vykdyti sinchronizavimo info atnaujinimą
        /// </summary>
        [XmlAttribute]
        public bool IsAutomaticUpdate { get; set; }

        /// <summary>
        /// Šis informacijos atnaujinimas taikomas visai sinchronzavimosi grupei. Todėl tik čia rašoma informacija artinimo laikas
        /// </summary>
        [XmlAttribute]
        public DateTime Last { get; set; }

        /// <summary>
        /// Written as repeated CustomsSystem elements without a wrapper; may be null when none were
        /// loaded.
        /// </summary>
        [XmlElement("CustomsSystem")]
        public List<EmvSynchronizeCustomsSystem> CustomsSystems { get; set; }

        /// <summary>
        /// Looks up a system by exact, case-sensitive name and returns the first match, or null
        /// when the list is null or holds no match.
        /// </summary>
        public EmvSynchronizeCustomsSystem this[string name] => CustomsSystems?.FirstOrDefault(item => item.Name == name);
    }

    public class EmvSynchronizeCustomsSystem
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public DateTime Last { get; set; }

        /// <summary>
        /// Ar sinchronizavimosi procesas vyksta dabar
        /// </summary>
        [XmlAttribute]
        public string Ticket { get; set; }

        /// <summary>
        /// Sinchronizacijos starto data
        /// </summary>
        [XmlAttribute]
        public DateTime TicketStartTime { get; set; }
    }
}
