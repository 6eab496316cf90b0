/*
 * Describes one backup file that the server lists.
 */
using System;

namespace Fendezo.Muitine.Core.Application.Server
{
    public class BackupFileInfo
    {
        public string Name { get; set; }
        public DateTime Time { get; set; } 
        public bool IsAutomatic { get; set; }
        /// <summary>
        /// Derived rather than stored, so a blank or whitespace-only ErrorMessage counts as no
        /// error.
        /// </summary>
        public bool IsError => !string.IsNullOrWhiteSpace(ErrorMessage);
        public long Size { get; set; }
        public string ErrorMessage { get; set; }
    }
}
