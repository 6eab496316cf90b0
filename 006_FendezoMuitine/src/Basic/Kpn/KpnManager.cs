using System.Collections.Generic;
using System.Linq;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Basic.Kpn
{
    /// <summary>
    /// Walks the nomenclature one level at a time: HeadHierarchy holds the records from the top
    /// down to the current parent, Children the records one level below it. Both lists are kept
    /// and refilled, which tells the lists showing them.
    /// </summary>
    public class KpnManager<T> where T : KpnBase, new()
    {
        public OrmEntity<T> HeadHierarchy { get; } = new OrmEntity<T>();

        public OrmEntity<T> Children { get; } = new OrmEntity<T>();

        public T CurrentParent => HeadHierarchy.LastOrDefault();

        /// <summary>
        /// Makes head the current parent; null goes to the top level.
        /// </summary>
        public void Navigate(T head)
        {
            var hierarchy = new OrmEntity<T>();
            if (head != null)
            {
                hierarchy.AddRange(GetAncestors(head));
                hierarchy.Add(head);
            }

            HeadHierarchy.FillFrom(hierarchy);
            Children.FillFrom(new OrmEntity<T>(GetChildren(head)));
        }

        /// <summary>
        /// The record one level up (its ident2 begins its ident2), null at the top level.
        /// </summary>
        public T GetParent(T record)
        {
            return record == null ? null : GetAncestors(record).LastOrDefault();
        }

        /// <summary>
        /// Records whose code begins with the text or whose name holds it, in hierarchy order.
        /// </summary>
        public List<T> Find(string text)
        {
            var expression = new Expression().Like(nameof(KpnBase.ident), text + "%").Or().Like(nameof(KpnBase.pavfu), "%" + text + "%")
                .Order(nameof(KpnBase.ident2));
            return new OrmEntityRow().GetList<T>(MuitineApplication.Environment, expression).ToList();
        }

        private List<T> GetChildren(T parent)
        {
            var expression = parent == null
                ? new Expression().Eq(nameof(KpnBase.lygis), 1)
                : new Expression().Like(nameof(KpnBase.ident2), (parent.ident2 ?? "").Trim() + "%").And().Eq(nameof(KpnBase.lygis), parent.lygis + 1);
            expression.Order(nameof(KpnBase.ident2));
            return new OrmEntityRow().GetList<T>(MuitineApplication.Environment, expression).ToList();
        }

        private List<T> GetAncestors(T record)
        {
            var ident2 = (record.ident2 ?? "").Trim();
            var prefixes = Enumerable.Range(1, ident2.Length).Select(length => ident2.Substring(0, length)).ToList();
            if (prefixes.Count == 0)
                return new List<T>();
            var expression = new Expression().In(nameof(KpnBase.ident2), prefixes);
            return new OrmEntityRow().GetList<T>(MuitineApplication.Environment, expression)
                .Where(item => item.lygis < record.lygis)
                .OrderBy(item => item.lygis)
                .ToList();
        }
    }
}
