namespace Fendezo.Muitine.Core.Messages
{
    /// <summary>
    /// Groups of customs systems reached through the EMV gateway; Esis is the electronic customs
    /// (the gateway itself, NTKS and MDAS).
    /// </summary>
    public enum EmvSystems
    {
        Esis
    }
}
