/*
 * Makes DocumentItemBase<T> usable as a plain generic item. Its three constructors pass their
 * arguments unchanged to the base.
 */
namespace Fendezo.Muitine.Core.Document
{
    public class DocumentItem<T> : DocumentItemBase<T>
    {
        public DocumentItem()
        {
        }

        public DocumentItem(IDocument parent, string name) : base(parent, name)
        {
        }

        public DocumentItem(IDocument parent, string name, T defaultValue) : base(parent, name, defaultValue)
        {
        }
    }
}
