using Fendezo.Muitine.Core.Archive;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.SVS.Data;
using Fendezo.Muitine.Warehouse;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fendezo.Muitine.Basic.Classification
{
    public static class SVSDataHolderExtensions
    {
        /// <summary>
        /// Asks the SVS service of the warehouse for its documents of the kind (all when none is
        /// given); the user picks documents, then their lines. Gives the lines picked, in the
        /// service's order, and the first document picked; none when nothing was picked.
        /// </summary>
        public static List<SvsDataDetail> PickFromSvs(this ISVSDataHolder holder, MsWarehouses warehouse, string kind, out SvsDataHead head)
        {
            head = null;
            if (warehouse?.IsSVSWarehouse.Value != true)
                throw new SvsOperationException(Fendezo.Klevas.Lang.GetString("BdWarehouseNotSpecified"));
            var factory = Fendezo.Klevas.FendezoApplication.Services.GetService(typeof(ISvsClientFactory)) as ISvsClientFactory;
            using (var client = factory.CreateClient(warehouse))
            {
                var heads = new SvsHeadersDataEventArgs { SvsHead = JsonConvert.DeserializeObject<List<SvsDataHead>>(client.DownloadString("documents?kind=" + Uri.EscapeDataString(kind ?? ""))) };
                holder.PickSvsHeaders(heads);
                if (heads.Cancel || heads.SvsHead == null || heads.SvsHead.Count == 0)
                    return new List<SvsDataDetail>();
                var all = heads.SvsHead.SelectMany(item => JsonConvert.DeserializeObject<List<SvsDataDetail>>(client.DownloadString($"documents/{item.SvsDocumentId}/lines"))).ToList();
                var lines = new SvsDetailDataEventArgs { SvsDetail = all };
                holder.PickSvsLines(lines);
                if (lines.Cancel || lines.SvsDetail == null)
                    return new List<SvsDataDetail>();
                head = heads.SvsHead[0];
                return all.Where(lines.SvsDetail.Contains).ToList();
            }
        }
    }
}
