using System.Collections.Generic;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.IMdas.Hx;
using Fendezo.Muitine.Mdas.Messages;

namespace Fendezo.Muitine.Customs.Messages
{
    /// <summary>
    /// Makes the manifest items of an exit message from the picked trader log records: each
    /// record's declaration (its MRN) becomes a customs data entry; joined, all entries go under
    /// one manifest item, else each record gets its own. The items are in Result.
    /// </summary>
    public class IMDAS547MessageCreator : SimpleDataTaskRunner
    {
        private readonly List<int> ilogIds;
        private readonly bool join;

        public IMDAS547MessageCreator(List<int> ilogIds, bool join) : base(MuitineApplication.Environment, false)
        {
            this.ilogIds = ilogIds;
            this.join = join;
        }

        public HxDocument Result { get; private set; }

        protected override void RunAction()
        {
            var result = new HxDocument();
            ManifestItemGroup joined = null;
            foreach (var ilogId in ilogIds)
            {
                var log = OrmEntityRowCore.CreateRecord<TraderLog>(MuitineApplication.Environment, new Expression().Eq(nameof(TraderLog.ilogid), ilogId));
                if (log == null)
                    continue;
                LogMessage($"{Lang.GetString("MRN")}: {log.cmrnnum}");
                var item = join ? joined ?? (joined = result.Declaration.ManifestItem.AddNew()) : result.Declaration.ManifestItem.AddNew();
                var customsData = item.TransportDocumentData.CustomsData.AddNew();
                customsData.mrn.Value = log.cmrnnum;
            }
            Result = result;
        }
    }
}
