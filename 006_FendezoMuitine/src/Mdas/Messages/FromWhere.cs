namespace Fendezo.Muitine.Mdas.Messages
{
    /// <summary>
    /// The screen a DataChangeFormEventArgs comes from.
    /// </summary>
    public enum FromWhere
    {
        MDAS,
        SearchForm,
        ImdasMrn547
    }
}
