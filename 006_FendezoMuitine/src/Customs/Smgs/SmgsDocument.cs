using System;
using System.Threading.Tasks;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.Smgs
{
    public class SmgsDocument : MuitineDocumentHead
    {
        public SmgsDocument()
        {
            SetDocumentKind(MuitineDocumentType.Smgs);
            Header = new SmgsHeader(this);
            Goods = new DocumentCollection<SmgsGood>(this, nameof(Goods));
            Parts.Add(Header);
        }

        public SmgsHeader Header { get; }

        public DocumentCollection<SmgsGood> Goods { get; }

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
