using Fendezo.Framework.Core.Documents;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document.Validation;
using System;
using System.Reflection;

namespace Fendezo.Muitine.Core.Document
{
    /// <summary>
    /// A document item holding a key of a reference table (ReferenceListType, key column
    /// ReferenceListProperty). A value that is not a key passes validation with a warning, which
    /// makes the picker open the list.
    /// </summary>
    public class DocumentReferenceItem<T> : DocumentItem<T>, IDocumentWithReference
    {
        private readonly Type referenceListType;
        private readonly string referenceListProperty;
        private object lastReferenceObject;
        private string defaultFilter;
        private string defaultOrder;

        public DocumentReferenceItem(Type referenceListType, string referenceListProperty, IDocument parent, string name,
            object owner = null, string displayProperty = null, Func<string> defaultFilterGetter = null) : base(parent, name)
        {
            this.referenceListType = referenceListType;
            this.referenceListProperty = referenceListProperty;
            Owner = owner;
            DisplayProperty = displayProperty;
            DefaultFilterGetter = defaultFilterGetter;
            // An item without a reference list has no list to open: its code is only typed.
            IgnoreListShow = referenceListType == null;
        }

        public Type ReferenceListType => referenceListType;

        public string ReferenceListProperty => referenceListProperty;

        /// <summary>
        /// The object this item was made for (a parameters page, a controller), or null.
        /// </summary>
        public object Owner { get; }

        /// <summary>
        /// Column of the reference row shown beside the key.
        /// </summary>
        public string DisplayProperty { get; }

        public Func<string> DefaultFilterGetter { get; set; }

        public Func<string> DefaultOrderGetter { get; set; }

        /// <summary>
        /// Decides whether a picked row may be taken; null takes any row.
        /// </summary>
        public Func<object, bool> RecordValidator { get; set; }

        public bool IsRecordValid(object record)
        {
            return RecordValidator?.Invoke(record) ?? true;
        }

        public bool SkipShowList { get; set; }

        public bool IgnoreListShow { get; set; }

        public string DefaultFilter => defaultFilter;

        public string DefaultOrder => defaultOrder;

        public object LastReferenceObject => lastReferenceObject;

        object IDocumentWithReference.Value
        {
            get { return Value; }
            set { ValueObject = value; }
        }

        /// <summary>
        /// Text of DisplayProperty of the last found reference row.
        /// </summary>
        public string DisplayText
        {
            get
            {
                if (lastReferenceObject == null || string.IsNullOrEmpty(DisplayProperty))
                    return null;
                return lastReferenceObject.GetType().GetProperty(DisplayProperty)?.GetValue(lastReferenceObject, null)?.ToString();
            }
        }

        public void PrepareFiltersAndOrders()
        {
            defaultFilter = DefaultFilterGetter?.Invoke();
            defaultOrder = DefaultOrderGetter?.Invoke();
        }

        public virtual object GetRecordByKey(object keyValue)
        {
            if (keyValue == null || referenceListType == null)
                return null;
            var key = keyValue is IDocumentItem item ? item.ValueObject : keyValue;
            if (key == null || (key is string text && string.IsNullOrWhiteSpace(text)))
                return null;
            var createRecord = typeof(OrmEntityRowCore).GetMethod(nameof(OrmEntityRowCore.CreateRecord), BindingFlags.Public | BindingFlags.Static)
                .MakeGenericMethod(referenceListType);
            var filter = new Expression().Eq(referenceListProperty, key);
            return createRecord.Invoke(null, new object[] { MuitineApplication.Environment, filter, DocumentEngineMode.Default, null });
        }

        public override DocumentValidationResults Validate()
        {
            base.Validate();
            lastReferenceObject = null;
            if (ValidationResults.Status == ValidationStatus.Error || IsEmpty() || referenceListType == null)
                return ValidationResults;
            lastReferenceObject = GetRecordByKey(Value);
            if (lastReferenceObject == null)
            {
                ValidationResults.Add(new MuitineMessage(Klevas.Lang.GetString("ReiksmesNeraKlasifikatoriuje"), ValidationStatus.PassedWithWarning, this));
                ShowInformationMessage?.Invoke(this, EventArgs.Empty);
            }
            return ValidationResults;
        }

        /// <summary>
        /// The check found something to tell the user (the value is not in the list).
        /// </summary>
        public event EventHandler ShowInformationMessage;

        /// <summary>
        /// The item is not edited where it stands (its values are kept elsewhere).
        /// </summary>
        public bool MustHideEditing { get; set; }

        /// <summary>
        /// Looks the value up again and has the controls showing the item re-read it.
        /// </summary>
        public void UpdateDependantItems()
        {
            Validate();
            SetMustUpdate();
        }
    }
}
