using System;
using System.Collections.Generic;
using System.Linq;

namespace Fendezo.Muitine.Customs.Messages
{
    /// <summary>
    /// What a customs message class is: its number, system, document kind and subkind, and
    /// whether it tells a state or is a supplementary (SUP) message. Message classes are found
    /// by these through the registered list.
    /// </summary>
    public class CustomsMessageInfo
    {
        private static readonly List<CustomsMessageInfo> registered = new List<CustomsMessageInfo>();

        public Type Type { get; set; }

        public CustomsMessageNumber Message { get; set; }

        public CustomsSystemName System { get; set; }

        public CustomsDocumentKind Kind { get; set; }

        public CustomsDocumentSubkind Subkind { get; set; }

        public bool IsStatus { get; set; }

        public bool IsSup { get; set; }

        public static IEnumerable<CustomsMessageInfo> Registered => registered;

        public static void Register(CustomsMessageInfo info)
        {
            registered.Add(info);
        }

        /// <summary>
        /// The registered message of the kind, subkind, number and system, or null.
        /// </summary>
        public static CustomsMessageInfo Get(CustomsDocumentKind kind, CustomsDocumentSubkind subkind, CustomsMessageNumber message, CustomsSystemName system)
        {
            return registered.FirstOrDefault(item => item.Kind == kind && item.Subkind == subkind && item.Message == message && item.System == system);
        }

        /// <summary>
        /// The registered message of the class, or null.
        /// </summary>
        public static CustomsMessageInfo Get(Type type)
        {
            return registered.FirstOrDefault(item => item.Type == type);
        }
    }
}
