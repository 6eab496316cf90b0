namespace Fendezo.Muitine.Customs.Bd
{
    /// <summary>
    /// A field of an old program's table: its name, type letter, place in the record and size.
    /// </summary>
    public class OldMuitineDbfField
    {
        public OldMuitineDbfField(string name, char type, int offset, int length, int decimals)
        {
            Name = name;
            Type = type;
            Offset = offset;
            Length = length;
            Decimals = decimals;
        }

        public string Name { get; }

        public char Type { get; }

        public int Offset { get; }

        public int Length { get; }

        public int Decimals { get; }
    }
}
