// Stand-in for the engine's VideoPlayer: it keeps what is set and decodes nothing. The clip's facts keep the
// engine's values for no clip; their setters are the stand-in's own, for a test to stand in for a prepared clip.
using System.Collections.Generic;

namespace UnityEngine.Video
{
	public class VideoPlayer : Component
	{
		private readonly Dictionary<ushort, bool> _mute = new Dictionary<ushort, bool>();
		private readonly Dictionary<ushort, float> _volume = new Dictionary<ushort, float>();

		public VideoSource source { get; set; }
		public string url { get; set; }
		public bool isLooping { get; set; }
		public double time { get; set; }
		public float playbackSpeed { get; set; } = 1;
		public bool isPrepared { get; private set; }
		public bool isPlaying { get; private set; }
		public bool isPaused { get; private set; }

		public uint width { get; set; }
		public uint height { get; set; }
		public double length { get; set; }
		public float frameRate { get; set; }
		public ulong frameCount { get; set; }
		public ushort audioTrackCount { get; set; }
		public long frame { get; set; } = -1;
		public Texture texture { get; set; }

		public void Play()
		{
			isPrepared = true;
			isPlaying = true;
			isPaused = false;
		}

		public void Pause()
		{
			isPlaying = false;
			isPaused = true;
		}

		public void Stop()
		{
			isPlaying = false;
			isPaused = false;
			time = 0;
			frame = -1;
		}

		public void SetDirectAudioMute(ushort trackIndex, bool mute)
		{
			_mute[trackIndex] = mute;
		}

		public bool GetDirectAudioMute(ushort trackIndex)
		{
			return _mute.GetValueOrDefault(trackIndex);
		}

		public void SetDirectAudioVolume(ushort trackIndex, float volume)
		{
			_volume[trackIndex] = volume;
		}

		public float GetDirectAudioVolume(ushort trackIndex)
		{
			return _volume.GetValueOrDefault(trackIndex, 1f);
		}
	}
}
