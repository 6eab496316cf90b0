namespace Fendezo.Muitine.Basic.Classification.iMDASclassification
{
    public class D44IMDASReferenceItem
    {
    }
}
