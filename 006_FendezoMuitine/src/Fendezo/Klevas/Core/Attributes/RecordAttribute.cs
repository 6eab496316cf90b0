using System;

namespace Fendezo.Klevas.Core.Attributes
{
    /// <summary>
    /// What the lists of a row class offer; Favorites lets the user mark its records.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class RecordAttribute : Attribute
    {
        public bool Favorites { get; set; }
    }
}
