using System.ComponentModel.DataAnnotations;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Basic.Classification.Akcizai
{
    /// <summary>
    /// An excise tariff of an additional code (kodas): the rate of each calculation method
    /// (k, c, s, v), the minimum rate, the tariff type ("and" adds two methods) and the
    /// questions and units the excise form shows for each method.
    /// </summary>
    public class akcizai3 : OrmEntityRow
    {
        [Key]
        public string kodas { get; set; }

        public decimal norma_k { get; set; }

        public decimal norma_c { get; set; }

        public decimal norma_s { get; set; }

        public decimal norma_v { get; set; }

        public decimal norma_min { get; set; }

        public string tartyp { get; set; }

        public string klaus_k { get; set; }

        public string klaus_kn { get; set; }

        public string klaus_kv { get; set; }

        public string klaus_c { get; set; }

        public string klaus_cn { get; set; }

        public string klaus_s { get; set; }

        public string klaus_v { get; set; }

        public string vnt_kn { get; set; }

        public string vnt_c { get; set; }

        public string vnt_cn { get; set; }

        public string vnt_s { get; set; }
    }
}
