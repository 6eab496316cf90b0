using System;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.TraderRegister.IE07
{
    public class ie07_1 : OrmEntityRow
    {
        public bool CheckFor44Message { get; set; }

        public bool IsValidationMode { get; set; }

        public string LRN { get; set; }

        public string MRN { get; set; }

        public bool l44atitink { get; set; }

        public bool l44iskrpab { get; set; }

        public bool l44plnepaz { get; set; }

        public bool lsend { get; set; }

        public string c44iskrrez { get; set; }

        public string c44pastaba { get; set; }

        public string cccloudpin { get; set; }

        public event Action<DataTaskEventArgs> ExecuteDataTaskRequest;
    }
}
