using Fendezo.Muitine.Core.Controls;

namespace Fendezo.Muitine.Core.Document
{
    /// <summary>
    /// A document form with a controls dispatcher (Customs/Tir/TirDocumentUiModelForm.cs casts
    /// itself to it).
    /// </summary>
    public interface IDocumentUiModelForm
    {
        MuitineControlsDispatcher ControlsDispatcher { get; }
    }
}
