namespace Fendezo.Klevas.Core.Controls.ComboBoxControl
{
	/// <summary>
	/// A value to choose with the text shown for it.
	/// </summary>
	public class KeyDescriptorPair<T>
	{
		public KeyDescriptorPair(T key, string description)
		{
			Key = key;
			Description = description;
		}

		public T Key { get; private set; }

		public string Description { get; private set; }

		public override string ToString()
		{
			return Description;
		}
	}
}
