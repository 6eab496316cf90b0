/*
 * Lets a reference document item read and write its value through delegates that the caller
 * supplies, instead of through the base item's own storage. The constructor passes the
 * reference-list details and the default filter to the base, then sets the default order and the
 * caption itself. GetValue and SetValue each fall back to the base behaviour when their own
 * delegate is null.
 */
using System;

namespace Fendezo.Muitine.Core.Document
{
    /// <summary>
    /// A reference item with no storage of its own: the value is read and written through the
    /// given delegates.
    /// </summary>
    public class CalculatedReferenceDocumentItem<T> : DocumentReferenceItem<T>
    {
        private readonly Action<T> valueSetter;
        private readonly Func<T> valueGetter;

        public CalculatedReferenceDocumentItem(Type referenceListType, string referenceListProperty, IDocument parent, string name,
            object owner, string displayProperty, Action<T> valueSetter, Func<T> valueGetter,
            Func<string> defaultFilterGetter = null, Func<string> defaultOrderGetter = null, string caption = null)
            : base(referenceListType, referenceListProperty, parent, name, owner, displayProperty, defaultFilterGetter)
        {
            this.valueSetter = valueSetter;
            this.valueGetter = valueGetter;
            DefaultOrderGetter = defaultOrderGetter;
            Caption = caption;
        }

        protected override T GetValue()
        {
            return valueGetter != null ? valueGetter() : base.GetValue();
        }

        protected override void SetValue(T newValue)
        {
            // The getter and setter are checked separately, so they can be mixed. With only a
            // getter, reads come from the delegate while writes still go to the base storage, and
            // the delegate never sees those writes.
            if (valueSetter != null)
                valueSetter(newValue);
            else
                base.SetValue(newValue);
        }
    }
}
