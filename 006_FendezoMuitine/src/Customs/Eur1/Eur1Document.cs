using System;
using System.Threading.Tasks;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.EUR1
{
    public class Eur1Document : MuitineDocumentHead
    {
        public Eur1Document()
        {
            SetDocumentKind(MuitineDocumentType.Eur1);
            Header = new Eur1Header(this);
            Parts.Add(Header);
        }

        public Eur1Header Header { get; }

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
