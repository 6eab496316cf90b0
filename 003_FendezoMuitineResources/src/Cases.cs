/*
 * Defines grammatical case names as enum values, numbered from zero in declared order.
 */
namespace Fendezo.Muitine.Resources
{
    public enum Cases
    {
        Genitive,
        Dative,
        Accusative,
        Ablative,
        Locative,
        Vocative,
        ilgybinis
    }
}
