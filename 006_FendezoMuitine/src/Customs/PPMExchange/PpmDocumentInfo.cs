using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Customs.PPMExchange
{
    public class PpmDocumentInfo : OrmEntityRow
    {
    }
}
