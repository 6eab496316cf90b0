using Fendezo.Framework.Core.Documents;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Customs.BD;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ComponentModel.DataAnnotations.Schema;

namespace Fendezo.Muitine.Core.Document
{
    /// <summary>
    /// A part of a document: a row whose properties are document items and other groups.
    /// </summary>
    /// <remarks>
    /// BDDocumentBase (an OrmEntityRow that only adds Bd, the declaration up the parent chain) is
    /// the base because the declaration and its parts are used as BDDocumentBase.
    /// </remarks>
    public abstract class DocumentGroup : Fendezo.Muitine.Customs.BD.BDDocumentBase, IDocumentGroup
    {
        private bool isValidationMode;

        protected DocumentGroup()
        {
        }

        protected DocumentGroup(IDocument parent, string name = null)
        {
            Parent = parent;
            Name = name;
        }

        public IDocument Parent { get; set; }

        public string Name { get; protected set; }

        [NotMapped]
        public bool IsFromBis { get; set; }

        [NotMapped]
        public virtual bool IsEditable { get; set; } = true;

        public DocumentValidationResults ValidationResults { get; } = new DocumentValidationResults();

        private MuitineDocument document;

        /// <summary>
        /// The document this group belongs to: the one set, else the first MuitineDocument up the
        /// parent chain.
        /// </summary>
        public virtual MuitineDocument Document
        {
            set { document = value; }
            get
            {
                if (document != null)
                    return document;
                IDocument node = this;
                while (node != null)
                {
                    if (node is MuitineDocument document)
                        return document;
                    node = node.Parent;
                }
                return null;
            }
        }

        /// <summary>
        /// While on, changed items validate themselves. A group inside a document follows the
        /// document's flag.
        /// </summary>
        [NotMapped]
        public virtual bool IsValidationMode
        {
            get
            {
                var document = Document;
                if (document != null && document != this)
                    return document.IsValidationMode;
                return isValidationMode;
            }
            set
            {
                var document = Document;
                if (document != null && document != this)
                    document.IsValidationMode = value;
                else
                    isValidationMode = value;
            }
        }

        public virtual MuitineDocumentType DocumentKind
        {
            get
            {
                var document = Document;
                if (document == null || document == this)
                    return MuitineDocumentType.Undefined;
                return document.DocumentKind;
            }
        }

        /// <summary>
        /// Items whose tab stop and visibility the form copies to their controls on a tab stop
        /// refresh.
        /// </summary>
        public List<IDocumentItem> TabStopItems { get; set; } = new List<IDocumentItem>();

        /// <summary>
        /// The direct children of this group: the values of its public properties that are
        /// document nodes, other than the parent.
        /// </summary>
        public virtual IEnumerable<IDocument> GetChildren()
        {
            foreach (PropertyInfo property in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!typeof(IDocument).IsAssignableFrom(property.PropertyType) || property.GetIndexParameters().Length > 0)
                    continue;
                if (property.Name == nameof(Parent) || property.Name == nameof(Document))
                    continue;
                var child = property.GetValue(this, null) as IDocument;
                if (child != null && child != this && !IsAncestor(child))
                    yield return child;
            }
        }

        /// <summary>
        /// The node is this group's parent or a parent of it (a property pointing back up).
        /// </summary>
        private bool IsAncestor(IDocument node)
        {
            for (IDocument parent = Parent; parent != null; parent = parent.Parent)
            {
                if (ReferenceEquals(parent, node))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The items below this group; a node reached twice (a property pointing back up to the
        /// document) is visited once.
        /// </summary>
        public virtual IEnumerable<IDocumentItem> GetDocumentItems()
        {
            var result = new List<IDocumentItem>();
            CollectItems(this, new HashSet<object>(), result);
            return result;
        }

        public virtual void ResetMustUpdate()
        {
            foreach (var item in GetDocumentItems())
                (item as IDocument)?.ResetMustUpdate();
        }

        private static void CollectItems(IDocument node, HashSet<object> visited, List<IDocumentItem> result)
        {
            if (node == null || !visited.Add(node))
                return;
            if (node is DocumentGroup group)
            {
                foreach (var child in group.GetChildren())
                    CollectItems(child, visited, result);
            }
            else if (node is IDocumentItem item)
                result.Add(item);
            else if (node is System.Collections.IEnumerable list)
            {
                foreach (var child in list.OfType<IDocument>())
                    CollectItems(child, visited, result);
            }
            else
                result.AddRange(node.GetDocumentItems());
        }

        /// <summary>
        /// No item below the group holds a value (a row the user added and left blank).
        /// </summary>
        public virtual bool IsEmpty
        {
            get { return GetDocumentItems().All(item => IsBlank(item.ValueObject)); }
        }

        /// <summary>
        /// The value of a blank item: none, white space or its type's default.
        /// </summary>
        protected static bool IsBlank(object value)
        {
            if (value == null)
                return true;
            if (value is string text)
                return string.IsNullOrWhiteSpace(text);
            var type = value.GetType();
            return type.IsValueType && value.Equals(System.Activator.CreateInstance(type));
        }

        /// <summary>
        /// Validates the group for the part of the document it is checked with; the checks are the
        /// group's own.
        /// </summary>
        public DocumentValidationResults Validate(IDocument document)
        {
            return Validate();
        }

        /// <summary>
        /// Validates every item below this group and collects the messages.
        /// </summary>
        public virtual DocumentValidationResults Validate()
        {
            ValidationResults.Clear();
            foreach (var item in GetDocumentItems())
            {
                item.PerformFullValidation();
                if (item is IDocument document)
                    ValidationResults.AddRange(document.ValidationResults.Messages);
            }
            return ValidationResults;
        }
    }
}
