namespace Fendezo.Muitine.Customs.BD.Taxes
{
    public enum ManualTaxType
    {
        Akcizas,
        AkcizasSumosNustatymas,
        Duty,
        PVM,
        // The row forms call the excise and VAT kinds so, the manual calculation form Akcizas and PVM,
        // its controller the excise kind MokestisAkcizu.
        Excise = Akcizas,
        MokestisAkcizu = Akcizas,
        Pvm = PVM
    }
}
