namespace Fendezo.Muitine.Basic.UserDB.Organizacijos
{
    /// <summary>
    /// The kind of transport document a DTAR shipment's reference (UCR) is the number of.
    /// </summary>
    public enum DtarReferenceUCRType
    {
        None,
        AWB,
        HAWB,
        CMR
    }
}
