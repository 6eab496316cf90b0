using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;
using System;

namespace Fendezo.Muitine.Core.Controls.Forms
{
	/// <summary>
	/// Duoemnų forma, mokanti veikti su MuitineDocument duomenimis
	/// </summary>
	public interface IMuitineDocumentForm
    {
		/// <summary>
		/// Document shown by the form.
		/// </summary>
		MuitineDocument MuitineDocument { get; }
		/// <summary>
		/// Raised once logic validation of the document has finished.
		/// </summary>
		event Action<MuitineDocument> LogicValidateFinished;
		/// <summary>
		/// Finds the control bound to the given document item.
		/// </summary>
		IUiBindableControl GetControlByDocumentItem(IDocument dataSource);
	}
}
