/*
 * Immutable base for track entries: the constructor sets the uid, name, language and default flag
 * once, and the get-only properties expose them.
 */
namespace RenderHeads.Media.AVProVideo
{
	public abstract class TrackBase
	{
		protected TrackBase(int uid, string name, string language, bool isDefault)
		{
			Uid = uid;
			Name = name;
			Language = language;
			IsDefault = isDefault;
		}

		public int Uid { get; }
		public string Name { get; }
		public string Language { get; }
		public bool IsDefault { get; }
	}
}
