namespace Fendezo.Muitine.Customs.BD.Taxes
{
    public enum ManualTaxType
    {
        Akcizas,
        AkcizasSumosNustatymas,
        Duty,
        MokestisAkcizu,
        PVM,
        // The row forms call the excise and VAT kinds so, the manual calculation form Akcizas and PVM.
        Excise = Akcizas,
        Pvm = PVM
    }
}
