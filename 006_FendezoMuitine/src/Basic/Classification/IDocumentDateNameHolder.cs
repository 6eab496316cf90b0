namespace Fendezo.Muitine.Basic.Classification
{
    public interface IDocumentDateNameHolder
    {
    }
}
