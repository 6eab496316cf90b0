/*
 * Snapshot of a server-side task. StartDatabaseTask, StartUpdateTask and the backup calls return
 * it, and GetTaskInfo returns it again for the same Id.
 */
using System;
using Fendezo.Muitine.Core.Application.Server.CloudHasp;

namespace Fendezo.Muitine.Core.Application.Server
{
    public class BackgroundTaskInfo
    {
        public int Id { get; set; }
        public bool IsRunning { get; set; }
        public string LogText { get; set; }
        public int Progress { get; set; }
        public decimal Duration { get; set; }
        public bool IsCompleted { get; set; }
        public bool IsError { get; set; }
        public string Message { get; set; }
    }
}
