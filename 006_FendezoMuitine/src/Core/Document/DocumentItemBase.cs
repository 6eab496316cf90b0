using Fendezo.Framework.Core.Documents;
using Fendezo.Muitine.Core.Document.Validation;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Fendezo.Muitine.Core.Document
{
    /// <summary>
    /// A typed value of a document. Setting Value raises ValueChangedBeforeValidation, validates
    /// the item when its document is in validation mode, marks it for the controls to re-read and
    /// raises ValueChanged.
    /// </summary>
    public abstract class DocumentItemBase<T> : IDocument, IDocumentItem, INotifyPropertyChanged
    {
        private T value;

        protected DocumentItemBase()
        {
        }

        protected DocumentItemBase(IDocument parent, string name)
        {
            Parent = parent;
            Name = name;
        }

        protected DocumentItemBase(IDocument parent, string name, T defaultValue) : this(parent, name)
        {
            value = defaultValue;
        }

        public event EventHandler ValueChangedBeforeValidation;

        public event EventHandler ValueChangedAfterValidation;

        public event EventHandler ValueChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        public IDocument Parent { get; set; }

        public string Name { get; protected set; }

        public string Caption { get; set; }

        private string langelId;

        /// <summary>
        /// Code of the form box the item fills (its name unless set).
        /// </summary>
        public string LangelId
        {
            get { return langelId ?? Name; }
            set { langelId = value; }
        }

        public bool IsFromBis { get; set; }

        /// <summary>
        /// The item is shown and edited on a goods item's screen though it belongs to the header.
        /// </summary>
        public bool IsFromGood { get; set; }

        public bool TabStop { get; set; } = true;

        public bool IsVisible { get; set; } = true;

        public bool IsEnabled { get; set; } = true;

        public bool IsEditable { get; set; } = true;

        public int PixelLength { get; set; }

        public bool IsReadOnly { get; set; }

        public bool SkipValidation { get; set; }

        private bool? isValidationMode;

        /// <summary>
        /// A changed value validates itself; unless set on the item, the document's flag decides.
        /// </summary>
        public bool IsValidationMode
        {
            get { return isValidationMode ?? IsDocumentInValidationMode(); }
            set { isValidationMode = value; }
        }

        /// <summary>
        /// Validate on every change, even when the document is not in validation mode.
        /// </summary>
        public bool AlwaysPerformValidation { get; set; }

        /// <summary>
        /// An empty value passes validation.
        /// </summary>
        public bool LetEmptyValue { get; set; } = true;

        /// <summary>
        /// Longest text the value may have; 0 means no limit.
        /// </summary>
        public int MaxLength { get; set; }

        public bool MustUpdate { get; set; }

        /// <summary>
        /// The same flag as MustUpdate: the controls re-read the value on the next update.
        /// </summary>
        public bool IsChanged
        {
            get { return MustUpdate; }
            set { MustUpdate = value; }
        }

        /// <summary>
        /// Digits after the decimal point a number item shows.
        /// </summary>
        public int DecimalLength { get; set; }

        /// <summary>
        /// The item stays read-only whatever state the document is in.
        /// </summary>
        public bool AlwaysReadOnly { get; set; }

        /// <summary>
        /// The item is shown even where it would be hidden.
        /// </summary>
        public bool AlwaysShow { get; set; }

        public DocumentValidationResults ValidationResults { get; } = new DocumentValidationResults();

        /// <summary>
        /// Extra checks run by Validate; each returns null when the value is fine.
        /// </summary>
        public List<Func<T, MuitineMessage>> Validators { get; } = new List<Func<T, MuitineMessage>>();

        public virtual T Value
        {
            get { return GetValue(); }
            set
            {
                if (Equals(GetValue(), value))
                    return;
                SetValue(value);
                OnValueChangedBeforeValidation();
                if (AlwaysPerformValidation || IsValidationMode)
                    PerformFullValidation();
                ValueChangedAfterValidation?.Invoke(this, EventArgs.Empty);
                MustUpdate = true;
                MarkGroupChanged();
                OnValueChanged();
            }
        }

        public object ValueObject
        {
            get { return Value; }
            set { Value = ConvertValue(value); }
        }

        public bool HasValue => !IsEmpty();

        protected virtual T GetValue()
        {
            return value;
        }

        protected virtual void SetValue(T newValue)
        {
            value = newValue;
        }

        public virtual bool IsEmpty()
        {
            object current = Value;
            if (current == null)
                return true;
            if (current is string text)
                return string.IsNullOrWhiteSpace(text);
            return current.Equals(default(T));
        }

        /// <summary>
        /// Checks length and emptiness, then the extra validators; the results replace the
        /// previous ones.
        /// </summary>
        /// <summary>
        /// Validates the item for the part of the document it is checked with; the checks are the
        /// item's own.
        /// </summary>
        public DocumentValidationResults Validate(IDocument document)
        {
            return Validate();
        }

        public virtual DocumentValidationResults Validate()
        {
            ValidationResults.Clear();
            if (IsEmpty())
            {
                if (!LetEmptyValue)
                    ValidationResults.Add(new MuitineMessage(Klevas.Lang.GetString("LaukasPrivalomas"), ValidationStatus.Error, this));
                return ValidationResults;
            }
            if (MaxLength > 0 && Value is string text && text.Length > MaxLength)
                ValidationResults.Add(new MuitineMessage(Klevas.Lang.GetString("PerIlgasTekstas"), ValidationStatus.Error, this));
            foreach (var validator in Validators)
                ValidationResults.Add(validator(Value));
            return ValidationResults;
        }

        public void PerformFullValidation()
        {
            if (SkipValidation)
            {
                SkipValidation = false;
                return;
            }
            Validate();
        }

        public IEnumerable<IDocumentItem> GetDocumentItems()
        {
            yield return this;
        }

        public void ResetMustUpdate()
        {
            MustUpdate = false;
        }

        /// <summary>
        /// Marks the item so that the controls re-read it on the next dispatcher update.
        /// </summary>
        public void SetMustUpdate()
        {
            MustUpdate = true;
        }

        protected virtual void OnValueChangedBeforeValidation()
        {
            ValueChangedBeforeValidation?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnValueChanged()
        {
            ValueChanged?.Invoke(this, EventArgs.Empty);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
        }

        private void MarkGroupChanged()
        {
            IDocument node = Parent;
            while (node != null)
            {
                if (node is DocumentGroup group)
                    group.IsChanged = true;
                node = node.Parent;
            }
        }

        private bool IsDocumentInValidationMode()
        {
            IDocument node = Parent;
            while (node != null)
            {
                if (node is DocumentGroup group)
                    return group.IsValidationMode;
                node = node.Parent;
            }
            return false;
        }

        protected static T ConvertValue(object source)
        {
            if (source == null || source is DBNull)
                return default(T);
            if (source is T typed)
                return typed;
            var targetType = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (source is string text && string.IsNullOrWhiteSpace(text) && targetType != typeof(string))
                return default(T);
            if (targetType.IsEnum)
                return (T)Enum.Parse(targetType, source.ToString());
            return (T)Convert.ChangeType(source, targetType, System.Globalization.CultureInfo.CurrentCulture);
        }

        public static implicit operator T(DocumentItemBase<T> item)
        {
            return item == null ? default(T) : item.Value;
        }

        public override string ToString()
        {
            return Value?.ToString() ?? "";
        }
    }
}
