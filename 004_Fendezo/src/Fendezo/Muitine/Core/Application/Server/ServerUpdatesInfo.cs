/*
 * Holds server update details. Its defaults stand for the state where nothing has been fetched
 * yet.
 */
using System;

namespace Fendezo.Muitine.Core.Application.Server
{
    public class ServerUpdatesInfo
    {
        /// <summary>
        /// True while LastUpdated still holds its DateTime.MinValue default.
        /// </summary>
        public bool IsEmpty => LastUpdated == DateTime.MinValue;
        public DateTime LastUpdated { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Each version string starts as "0.0" until the server fills it in.
        /// </summary>
        public string ClassificationVersion { get; set; } = "0.0";
        public string CurrentVersion { get; set; } = "0.0";
        public string UpdatesVersion { get; set; } =  "0.0";
        public string Message { get; set; } = "";
        public string Error { get; set; } = "";

        public bool HasNewVersion { get; set; }
        public bool IsError { get; set; }
    }
}
