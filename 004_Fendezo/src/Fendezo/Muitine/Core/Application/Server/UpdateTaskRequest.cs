/*
 * Request body for StartUpdateTask that selects the update kind.
 */
using System;

namespace Fendezo.Muitine.Core.Application.Server
{
    public class UpdateTaskRequest
    {
        public UpdateTaskType Type { get; set; }
    }
}
