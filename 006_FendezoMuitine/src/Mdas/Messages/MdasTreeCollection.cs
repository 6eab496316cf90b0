/*
 * Builds a root tree node from a trader log's messages. Create keeps the first message for each
 * key and drops any that respond to another message. It also makes sure the log's status message
 * is checked, then passes the list to Populate. Populate clears the node, filters out deleted or
 * info-less messages, orders the rest and adds each as an expanded child.
 */
using Fendezo.Muitine.Resources;
using System.Collections.Generic;
using System.Linq;

namespace Fendezo.Muitine.Mdas.Messages
{
    public class MdasTreeCollection : MdasTreeCollectionCore
    {
        public MdasTreeCollection(string key, string caption)
            : base(key, caption)
        {
        }

        public static MdasTreeCollection Create(TraderLog record)
        {
            record.FillStatus();
            var result = ((List<TraderLogMessages>)
                record.MessagesList.GroupBy(item => item?.Key).Select(item => item.FirstOrDefault()).OrderBy(item => item.tmessage).ThenBy(item => item?.Info?.IsStatus == true ? 0 : 1).Where(item => item.ResponseToMessage == null).ToList());

            MdasTreeCollection root = new MdasTreeCollection("Root", "Root");

            // A status message is set only when none exists, and is marked checked only if one is
            // then present.
            if (record.StatusMessage == null) record.SetStatusMessage();
            if (record.StatusMessage != null) record.StatusMessage.IsChecked = true;

            root.Populate(result.Cast<Fendezo.Klevas.Core.Orm.OrmEntityRowCore>().ToList());
            return root;
        }

        protected override void Populate(List<Fendezo.Klevas.Core.Orm.OrmEntityRowCore> data)
        {
            this.Clear();
            var t = data.Cast<TraderLogMessages>().GroupBy(item => item?.Key).Select(item => item.FirstOrDefault()).Where(item => item.Info != null && !item.IsDeleted);
            // Within equal tmessage, messages whose cmetarel is blank or equals their cmetaid come
            // first, then non-final before final because "0" sorts before "1".
            var res1 = ((List<TraderLogMessages>)
             t.Where(item => item.Info != null && !item.IsDeleted).OrderBy(item => item.tmessage).ThenBy(item => string.IsNullOrWhiteSpace(item.cmetarel) || item.cmetarel == item.cmetaid ? 0 : 1).ThenBy(item => item.IsFinal ? "1" : "0").ToList());
            foreach (var item in res1)
            {
                item.IsExpanded = true;
                Add((Fendezo.Klevas.Core.Orm.ITreeNode)item);
            }
        }
    }
}
