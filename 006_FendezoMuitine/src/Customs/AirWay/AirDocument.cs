using System;
using System.Threading.Tasks;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.AirWay
{
    public class AirDocument : MuitineDocumentHead
    {
        public AirDocument()
        {
            SetDocumentKind(MuitineDocumentType.Air);
            Header = new AirHeader(this);
            Parts.Add(Header);
        }

        public AirHeader Header { get; }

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
