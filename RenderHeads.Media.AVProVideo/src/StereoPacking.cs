/*
 * Enumeration of stereo packing layouts; None is its only value.
 */
namespace RenderHeads.Media.AVProVideo
{
	public enum StereoPacking
	{
		None
	}
}
