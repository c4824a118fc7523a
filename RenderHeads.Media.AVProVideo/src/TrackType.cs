/*
 * The kinds of track a player reports: video, audio and text.
 */
namespace RenderHeads.Media.AVProVideo
{
	public enum TrackType
	{
		Video,
		Audio,
		Text
	}
}
