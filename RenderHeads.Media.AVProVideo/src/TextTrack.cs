/*
 * Text track entry; it adds nothing to the identity fields its base class stores.
 */
namespace RenderHeads.Media.AVProVideo
{
	public sealed class TextTrack : TrackBase
	{
		public TextTrack(int uid, string name, string language, bool isDefault) : base(uid, name, language, isDefault)
		{
		}
	}
}
