/*
 * Describes a data lock; Lock and Unlock post it and get one back.
 */
using System;

namespace Fendezo.Muitine.Core.Application.Server
{
    public class LockInfo
    {
        public string Key { get; set; }
        public string User { get; set; }
        public LockStatus Status { get; set; }
        public DateTime? Time { get; set; }
    }
}
