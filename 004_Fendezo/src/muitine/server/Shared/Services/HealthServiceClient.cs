/*
 * Implements IHealthService through a MuitineServerClient: a GET fetches the current report and a
 * POST sends one to be emailed.
 */
using Fendezo.Muitine.Core.Application.Server;
using muitine.server.Shared.Models;
using System;
using System.Threading.Tasks;

namespace muitine.server.Shared.Services
{
    public class HealthServiceClient : IHealthService
    {
        private MuitineServerClient client;

        public HealthServiceClient(MuitineServerClient client)
        {
            this.client = client;
        }

        public async Task<HealthReport> GetReport()
        {
            var result = await client.ExecuteGet<HealthReport>("api/muitinelan/health/report");
            return result;
        }

        public async Task EmailReport(HealthReport report)
        {
            // The OkPostResult the server returns is discarded.
            await client.ExecutePost<HealthReport, OkPostResult>("api/muitinelan/health/emailreport", report);
        }
    }
}
