namespace Fendezo.Muitine.Customs.Bd.Configure
{
    /// <summary>
    /// The setting of one declaration box kept by a box editor.
    /// </summary>
    public class LangelInfo
    {
        public LangelInfo(string name)
        {
            Name = name;
            IsEditable = true;
        }

        public string Name { get; private set; }

        public bool IsEditable { get; set; }
    }
}
