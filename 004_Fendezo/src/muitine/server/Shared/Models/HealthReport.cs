/*
 * Carries a health report of ping results, named parameter values and contact details, with both
 * lists started empty so callers can add without a null check.
 */
using System.Collections.Generic;

namespace muitine.server.Shared.Models
{
    public class HealthReport
    {
        public List<PingResult> PingResults { get; set; } = new List<PingResult>();

        public string ContactPerson { get; set; }

        public string ContactEMail { get; set; }

        public string ContactPhone { get; set; }

        public string AdditionalInfo { get; set; }
        public List<HealthParameter> HealthParameters { get; set; } = new List<HealthParameter>();
    }

    public class PingResult
    {
        /// <summary>
        /// Leaves every property at its default, to be filled through setters.
        /// </summary>
        public PingResult()
        {

        }
        /// <summary>
        /// Execution time defaults to 0 when only address and success are known.
        /// </summary>
        public PingResult(string address, bool pingSuccessful, double executionTimeInMs = 0)
        {
            this.Address = address;
            this.IsSuccess = pingSuccessful;
            this.ExecutionTimeInMs = executionTimeInMs;
        }

        public string Address { get; set; }

        public bool IsSuccess { get; set; }

        public double ExecutionTimeInMs { get; set; }
    }

    public class HealthParameter
    {
        public HealthParameter()
        {
        }

        public HealthParameter(string name, string parameterValue)
        {
            Name = name;
            ParameterValue = parameterValue;
        }

        public string Name { get; set; }

        public string ParameterValue { get; set; }
    }
}
