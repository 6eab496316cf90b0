using System;
using System.Threading.Tasks;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.Tir
{
    public class TirDocument : MuitineDocumentHead
    {
        public TirDocument()
        {
            SetDocumentKind(MuitineDocumentType.Tir);
            Header = new TirHeader(this);
            Parts.Add(Header);
        }

        public TirHeader Header { get; }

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
