/*
 * Backs the PPM exchange window: Folder reads and writes the customs module's export folder
 * setting directly and keeps no copy of its own, and UpdateList rebuilds Documents from archive
 * holders.
 */
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;
using System.Collections.Generic;
using System;
using System.Linq;

namespace Fendezo.Muitine.Customs.PPMExchange
{
    public class PPMExchangeData
    {
        public OrmEntity<PpmDocumentInfo> Documents { get; } = new OrmEntity<PpmDocumentInfo>();

        public PPMExchangeData()
        {

        }

        public string Folder
        {
            get => MuitineApplication.Environment.CustomsModule.ExportFolder.Value;
            set => MuitineApplication.Environment.CustomsModule.ExportFolder.Value = value;

        }

        internal void UpdateList(IEnumerable<IArchInfoHolder> currentList)
        {
            // Clearing first makes each call a full replacement, and an empty currentList leaves
            // Documents empty.
            Documents.Clear();
            Documents.AddRange(currentList.Select(item => PpmDocumentInfo.FromIArchInfoHolder(item)));
        }
    }

}
