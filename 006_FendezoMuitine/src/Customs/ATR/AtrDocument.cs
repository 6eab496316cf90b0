using System;
using System.Threading.Tasks;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.ATR
{
    public class AtrDocument : MuitineDocumentHead
    {
        public AtrDocument()
        {
            SetDocumentKind(MuitineDocumentType.Atr);
            Header = new AtrHeader(this);
            Parts.Add(Header);
        }

        public AtrHeader Header { get; }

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
