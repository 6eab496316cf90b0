/*
 * Enumerates the ways a picture control can size or place its image.
 */
namespace Fendezo.Klevas.Core.Controls
{
	public enum UiPictureSizeMode
	{
		Normal,
		StretchImage,
		CenterImage,
		Center
	}
}
