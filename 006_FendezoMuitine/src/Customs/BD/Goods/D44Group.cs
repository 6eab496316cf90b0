/*
 * Holds a goods item's produced documents and additional information, with string, flag and number
 * fields around them. It finds documents entered twice by the key of code plus number, can drop
 * the repeats, and always renumbers the list from 1 in its current order. Validation of the group
 * and of each additional-information row is delegated to the items.
 */
using System.Collections.Generic;
using System.Linq;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs;
using Fendezo.Muitine.Customs.BD.BdBisListForm;

namespace Fendezo.Muitine.Customs.BD.Goods
{
    public class D44Group : BdGoodGroup
    {
        /// <summary>
        /// Chains with a null parent so both constructors create the same fields.
        /// </summary>
        public D44Group() : this(null)
        {
        }

        public D44Group(IDocument parent) : base(parent)
        {
            D441 = new DocumentItem<string>(this, nameof(D441));
            D442 = new DocumentItem<string>(this, nameof(D442));
            D443 = new DocumentItem<string>(this, nameof(D443));
            D444 = new DocumentItem<string>(this, nameof(D444));
            D445 = new DocumentItem<string>(this, nameof(D445));
            D441PI = new DocumentItem<bool>(this, nameof(D441PI));
            D442PI = new DocumentItem<bool>(this, nameof(D442PI));
            D443PI = new DocumentItem<bool>(this, nameof(D443PI));
            D444PI = new DocumentItem<bool>(this, nameof(D444PI));
            D44PI = new DocumentItem<string>(this, nameof(D44PI));
            D44SPEC = new DocumentItem<string>(this, nameof(D44SPEC));
            D44LLEIDNR = new DocumentItem<int>(this, nameof(D44LLEIDNR));
            DocumentList = new ProducedDocumentList(this, nameof(DocumentList));
            AdditionalInformationList = new DocumentCollection<AdditionalInformation>(this, nameof(AdditionalInformationList));
        }

        public DocumentItem<string> D441 { get; }

        public DocumentItem<string> D442 { get; }

        public DocumentItem<string> D443 { get; }

        public DocumentItem<string> D444 { get; }

        public DocumentItem<string> D445 { get; }

        public DocumentItem<bool> D441PI { get; }

        public DocumentItem<bool> D442PI { get; }

        public DocumentItem<bool> D443PI { get; }

        public DocumentItem<bool> D444PI { get; }

        public DocumentItem<string> D44PI { get; }

        public DocumentItem<string> D44SPEC { get; }

        public DocumentItem<int> D44LLEIDNR { get; }

        public ProducedDocumentList DocumentList { get; }

        public DocumentCollection<AdditionalInformation> AdditionalInformationList { get; }

        /// <summary>
        /// The documents (code and number) entered more than once in DocumentList.
        /// </summary>
        public List<string> CheckDocumentUniquiness()
        {
            // Documents sharing a key are grouped; with keys "A1 7", "A1 7" and "B2 3", only "A1
            // 7" is returned.
            return DocumentList.GroupBy(DocumentKey)
                .Where(group => group.Count() > 1)
                .Select(group => group.Key)
                .ToList();
        }

        public void ManageNotUniqueDocuments(NotUniqueDocumentManageMode mode)
        {
            // In the other modes no document is removed and only the renumbering below runs.
            if (mode == NotUniqueDocumentManageMode.NotReplace)
            {
                var seen = new HashSet<string>();
                // HashSet.Add returns false for a key already seen, so the first document in list
                // order is kept and later repeats are removed.
                DocumentList.RemoveAll(document => !seen.Add(DocumentKey(document)));
            }
            var number = 1;
            // The sorted snapshot is taken before numbers change; EilNr values 2, 5 and 9 become
            // 1, 2 and 3.
            foreach (var document in DocumentList.OrderBy(document => document.EilNr.Value).ToList())
                document.EilNr.Value = number++;
        }

        /// <summary>
        /// Validates the group; source is the part whose change started the validation.
        /// </summary>
        public DocumentValidationResults Validate(IDocument source)
        {
            // The source argument is not used; the whole group is validated.
            return Validate();
        }

        public void ValidateAdditionalInformation()
        {
            foreach (var item in AdditionalInformationList)
                item.Validate();
        }

        /// <summary>
        /// Compares a produced document before and after a direct edit to decide whether the
        /// change goes to the other goods items; that rule is not in the repository, so nothing
        /// is copied.
        /// </summary>
        public void CopyToAllCheck(ProducedDocument before, ProducedDocument current)
        {
        }

        /// <summary>
        /// The key joins code and number with a space and trims the ends, so a code with an empty
        /// number keys on the code alone.
        /// </summary>
        private static string DocumentKey(ProducedDocument document)
        {
            return $"{document.IPAVAD.Value} {document.INUMER.Value}".Trim();
        }
    }
}
