using Fendezo.Muitine.Warehouse;
using System.Net;
using System.Text;

namespace Fendezo.Muitine.Core.Archive
{
    public class SvsClientFactory : ISvsClientFactory
    {
        /// <summary>
        /// A client of the warehouse's SVS service (http://SVSHost:SVSPort/SVSDatabase/), signed in
        /// with the warehouse's SVS user.
        /// </summary>
        public WebClient CreateClient(MsWarehouses warehouse)
        {
            return new WebClient
            {
                BaseAddress = $"http://{warehouse.SVSHost.Value}:{warehouse.SVSPort.Value}/{warehouse.SVSDatabase.Value}/",
                Credentials = new NetworkCredential(warehouse.SVSUserName.Value, warehouse.SVSUserPasword.Value),
                Encoding = Encoding.UTF8
            };
        }
    }
}
