/*
 * Loads a shipment head's detail lines and declarations, then reconciles them. Declarations whose
 * sequence no detail uses are deleted, missing sequences get new saved declarations, and every
 * detail is relinked to the declaration with its sequence and saved.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Dtar;
using Microsoft.Extensions.Logging;
using System;
using System.Linq;

namespace Fendezo.Muitine.Customs.BD
{
    /// <summary>
    /// Rebuilds the declarations of a DTAR shipment from its goods lines: one declaration for each
    /// declaration sequence the lines use; declarations no line uses any more are removed.
    /// </summary>
    public class DtarDeclarationCreator : SimpleDataTaskRunner
    {
        private readonly DtarHead head;

        public DtarDeclarationCreator(DtarHead head, ILogger logger)
            : base(head?.EnvironmentCore ?? MuitineApplication.Environment)
        {
            this.head = head;
            Logger = logger;
        }

        protected override void RunAction()
        {
            // This empty row serves only as the loader for both queries.
            var rows = new OrmEntityRow();
            var details = rows.GetList<DtarDetail>(Environment, new Expression().Eq(nameof(DtarDetail.HeadId), head.Id));
            var declarations = rows.GetList<DtarDeclaration>(Environment, new Expression().Eq(nameof(DtarDeclaration.HeadId), head.Id));
            // Each sequence appears once, in ascending order; for details using 1, 3, 3 and 2,
            // this gives 1, 2, 3.
            var sequences = details.Select(item => item.DeclarationSequence).Distinct().OrderBy(item => item).ToList();

            // ToList snapshots the declarations to delete before deleting them; for sequences {1,
            // 2, 3} and existing declarations {2, 4}, the declaration with sequence 4 is deleted.
            foreach (var declaration in declarations.Where(item => !sequences.Contains(item.SequenceNumber)).ToList())
                declaration.Delete();

            // Continuing that example, declarations for 1 and 3 are created, and 2 is reused.
            foreach (var sequence in sequences.Where(item => declarations.All(declaration => declaration.SequenceNumber != item)))
            {
                var declaration = OrmEntityRowCore.CreateRecordByIdentity<DtarDeclaration>(Environment, null);
                declaration.Id = Guid.NewGuid().ToString();
                declaration.HeadId = head.Id;
                declaration.SequenceNumber = sequence;
                declaration.Save();
                // Adding the new declaration to the loaded list lets the relink step below find
                // it.
                declarations.Add(declaration);
            }

            foreach (var detail in details)
            {
                // A declaration with the matching sequence now always exists; if two share a
                // sequence, the first in the list is used.
                detail.DeclarationId = declarations.First(item => item.SequenceNumber == detail.DeclarationSequence).Id;
                detail.Save();
            }
        }
    }
}
