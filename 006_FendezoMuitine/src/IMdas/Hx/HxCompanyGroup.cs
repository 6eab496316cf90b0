using System;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Header;

namespace Fendezo.Muitine.IMdas.Hx
{
    /// <summary>
    /// A party of an IMDAS declaration (exporter, declarant, carrier, ...).
    /// </summary>
    public class HxCompanyGroup : CompanyData
    {
        public HxCompanyGroup()
        {
            CreateItems();
        }

        public HxCompanyGroup(IDocument parent) : base(parent)
        {
            CreateItems();
        }

        private void CreateItems()
        {
        }


    }
}
