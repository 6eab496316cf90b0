using System;
using System.Threading.Tasks;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.APS
{
    public class ApsDocument : MuitineDocumentHead
    {
        public ApsDocument()
        {
            SetDocumentKind(MuitineDocumentType.Aps);
            Header = new ApsHeader(this);
            Parts.Add(Header);
        }

        public ApsHeader Header { get; }

        protected override bool LoadData(MuitineDocumentEditArgs editArgs)
        {
            throw new NotImplementedException();
        }

        public override Task ToArchiveAsync()
        {
            throw new NotImplementedException();
        }
    }
}
