namespace Fendezo.Muitine.Customs.BD.Taxes
{
    public enum ManualTaxType
    {
        Akcizas,
        AkcizasSumosNustatymas,
        Duty,
        Excise,
        MokestisAkcizu,
        PVM,
        Pvm
    }
}
