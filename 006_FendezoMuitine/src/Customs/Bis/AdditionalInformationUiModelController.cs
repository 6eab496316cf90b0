/*
 * Binds an AdditionalInformation record to the UI through the MuitineUiModelController base. The
 * three constructors only pass on a factory and either a typed record or an ORM row, and add no
 * behaviour of their own.
 */
using System.Reflection.Emit;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Customs.BD.Goods;

namespace Fendezo.Muitine.Customs.Bis
{
    public class AdditionalInformationUiModelController : MuitineUiModelController<AdditionalInformation>
    {
        public AdditionalInformationUiModelController() { }
        public AdditionalInformationUiModelController(Factory factory, AdditionalInformation dataSource) : base(factory, dataSource) { }
        public AdditionalInformationUiModelController(Factory factory, IOrmDataRow dataSource) : base(factory, dataSource) { }
    }


}
