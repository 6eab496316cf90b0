/*
 * Names the border styles a control can take, from None upward.
 */
namespace Fendezo.Klevas.Core.Controls
{
	public enum UiBorderStyle
	{
		None,
		FixedSingle,
		Single,
		Solid,
		Normal,
		Fixed,
		StaticLine,
		Line,
		Fixed3D,
		Fine,
		Etched
	}
}
