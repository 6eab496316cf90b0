using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Customs.BD.Header;

namespace Fendezo.Muitine.Basic.UserDB.Organizacijos
{
    /// <summary>
    /// The 547 documents of the goods row selected in a manifest list.
    /// </summary>
    public class Document547UiModelListDescriptor : PirminisDocument547UiModelListDescriptor
    {
        public Document547UiModelListDescriptor(IOrmActionCollection list, ManifestItem manifestItem) : base(list, manifestItem)
        {
        }
    }
}
