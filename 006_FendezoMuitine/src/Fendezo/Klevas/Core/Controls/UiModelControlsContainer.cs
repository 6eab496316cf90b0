namespace Fendezo.Klevas.Core.Controls
{
    /// <summary>
    /// A model container that is built into a window or panel of its own: the base of the form
    /// models.
    /// </summary>
    public class UiModelControlsContainer : UiModelContainer
    {
        public UiModelControlsContainer()
        {
        }
    }
}
