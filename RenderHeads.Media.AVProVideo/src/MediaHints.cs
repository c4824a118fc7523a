namespace RenderHeads.Media.AVProVideo
{
	/// <summary>
	/// Hints about the media given when it is opened.
	/// </summary>
	public struct MediaHints
	{
	}
}
