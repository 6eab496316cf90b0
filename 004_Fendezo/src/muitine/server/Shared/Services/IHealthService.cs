/*
 * Contract that builds a HealthReport and e-mails a given report.
 */
using muitine.server.Shared.Models;
using System.Threading.Tasks;

namespace muitine.server.Shared.Services
{
    public interface IHealthService
    {
        Task<HealthReport> GetReport();
        Task EmailReport(HealthReport report);
    }
}
