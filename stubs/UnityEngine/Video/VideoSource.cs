// Stand-in for the engine's VideoSource.
namespace UnityEngine.Video
{
	public enum VideoSource
	{
		VideoClip,
		Url
	}
}
