/*
 * Enumeration of file formats; UNKNOWN is its only value and the default for OpenMedia.
 */
namespace RenderHeads.Media.AVProVideo
{
	public enum FileFormat
	{
		UNKNOWN
	}
}
