/*
 * Abstract contract that every platform player implements. It covers opening and closing media,
 * transport control, seeking, rate and audio, frame textures, track and text-cue queries, and clip
 * facts. The class holds no state of its own, and every member except CloseMedia is abstract. The
 * tests drive an implementation by opening media, then calling Update and Render once per frame
 * while they poll the state queries.
 */
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
	/// <summary>
	/// The base of every platform's media player.
	/// </summary>
	public abstract class BaseMediaPlayer
	{
		public abstract string GetVersion();
		public abstract string GetExpectedVersion();
		/// <summary>
		/// forceFileFormat is an int that defaults to FileFormat.UNKNOWN cast to int. The tests
		/// pass 0 and null for offset and customHttpHeaders, and they expect false, not an
		/// exception, when the file is missing.
		/// </summary>
		public abstract bool OpenMedia(string path, long offset, string customHttpHeaders, MediaHints mediaHints, int forceFileFormat = (int)FileFormat.UNKNOWN, bool startWithHighestBitrate = false);
		/// <summary>
		/// Does nothing by default, so a player with nothing to release on close need not override
		/// it.
		/// </summary>
		public virtual void CloseMedia()
		{
		}

		public abstract void SetLooping(bool looping);
		public abstract bool IsLooping();
		public abstract bool HasMetaData();
		public abstract bool CanPlay();
		public abstract bool IsPlaying();
		public abstract bool IsPaused();
		public abstract bool IsFinished();
		public abstract bool IsBuffering();
		public abstract Texture GetTexture(int index = 0);
		public abstract int GetTextureFrameCount();
		public abstract bool RequiresVerticalFlip();
		internal abstract StereoPacking InternalGetTextureStereoPacking();
		public abstract bool IsSeeking();
		public abstract void Play();
		public abstract void Pause();
		public abstract void Stop();
		public abstract void Seek(double time);
		public abstract void SeekFast(double time);
		public abstract double GetCurrentTime();
		public abstract float GetPlaybackRate();
		public abstract void SetPlaybackRate(float rate);
		public abstract void MuteAudio(bool bMuted);
		public abstract bool IsMuted();
		public abstract void SetVolume(float volume);
		public abstract float GetVolume();
		public abstract void Update();
		public abstract void Render();
		public abstract void Dispose();

		internal abstract bool InternalIsChangedTracks(TrackType trackType);
		internal abstract int InternalGetTrackCount(TrackType trackType);
		internal abstract bool InternalSetActiveTrack(TrackType trackType, int trackUid);
		/// <summary>
		/// isActiveTrack is a second result written through ref, so callers must pass a variable
		/// that is already initialized.
		/// </summary>
		internal abstract TrackBase InternalGetTrackInfo(TrackType trackType, int trackIndex, ref bool isActiveTrack);
		internal abstract bool InternalIsChangedTextCue();
		internal abstract string InternalGetCurrentTextCue();

		public abstract double GetDuration();
		public abstract int GetVideoWidth();
		public abstract int GetVideoHeight();
		public abstract float GetVideoFrameRate();
		public abstract bool HasAudio();
		public abstract bool HasVideo();
	}
}
