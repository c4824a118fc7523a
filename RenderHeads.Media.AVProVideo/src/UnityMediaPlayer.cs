/*
 * Adapts Unity's built-in VideoPlayer component to the BaseMediaPlayer interface, forwarding
 * playback, seeking, rate and timing calls to one VideoPlayer instance. The constructor creates a
 * new GameObject to host that component, and Dispose destroys it, so each instance owns one scene
 * object until disposed. OpenMedia only assigns a URL source, and the component's isPrepared flag
 * then answers the metadata, playability and buffering queries. Mute and volume are applied per
 * direct-audio track, while Update and Render do nothing because the component updates its own
 * texture. Track and text-cue queries report no changes and zero tracks.
 */
using System;
using UnityEngine;
using UnityEngine.Video;

namespace RenderHeads.Media.AVProVideo
{
	/// \cond NODOC
	public class UnityMediaPlayer : BaseMediaPlayer 
	{
		private VideoPlayer _videoPlayer;

		public UnityMediaPlayer()
		{
			var emptyObject = new GameObject("VideoPlayer");
			_videoPlayer = emptyObject.AddComponent<VideoPlayer>();
		}
		
		public override string GetVersion()
		{
			return "Unity 2021.3.0f1";
		}

		public override string GetExpectedVersion()
		{
			return GetVersion();
		}
		
		/// <summary>
		/// Always returns true because only the URL is stored here; offset, headers, hints and
		/// format arguments are ignored, and an unplayable path is not detected here, since CanPlay
		/// and HasMetaData just stay false until the component is prepared.
		/// </summary>
		public override bool OpenMedia(string path, long offset, string customHttpHeaders, MediaHints mediaHints, int forceFileFormat = (int)FileFormat.UNKNOWN, bool startWithHighestBitrate = false)
		{
			_videoPlayer.source = VideoSource.Url;
			_videoPlayer.url = path;
			return true;
		}

		public override void SetLooping(bool looping)
		{
			_videoPlayer.isLooping = looping;
		}

		public override bool IsLooping()
		{
			return _videoPlayer.isLooping;
		}
		
		public override bool HasMetaData()
		{
			return _videoPlayer.isPrepared;
		}

		public override bool CanPlay()
		{
			return _videoPlayer.isPrepared;
		}
		
		public override bool IsPlaying()
		{
			return _videoPlayer.isPlaying;
		}
		
		public override bool IsPaused()
		{
			return _videoPlayer.isPaused;
		}
		
		public override bool IsFinished()
		{
			// frameCount is zero until the clip is prepared, and a clip with no frames has not finished.
			return _videoPlayer.frameCount > 0 && (_videoPlayer.frame >= (long)(_videoPlayer.frameCount - 1));
		}
		
		public override bool IsBuffering()
		{
			
			// Reports buffering whenever the clip is not prepared, which covers the time before
			// OpenMedia as well as while the URL is still being prepared.
			return !_videoPlayer.isPrepared;
		}
		
		public override Texture GetTexture(int index = 0)
		{
			return _videoPlayer.texture;
		}

		public override int GetTextureFrameCount()
		{
			return (int)_videoPlayer.frameCount;
		}
		public override bool RequiresVerticalFlip()
		{
			return false;
		}

		internal override StereoPacking InternalGetTextureStereoPacking()
		{
			return StereoPacking.None;
		}

		public override bool IsSeeking()
		{
			
			return false;
		}

		public override void Play()
		{
			_videoPlayer.Play();
		}
		
		public override void Pause()
		{
			_videoPlayer.Pause();
		}
		
		public override void Stop()
		{
			_videoPlayer.Stop();
		}
		
		public override void Seek(double time)
		{
			_videoPlayer.time = time;
		}

		public override void SeekFast(double time)
		{
			_videoPlayer.time = time;
		}
		
		public override double GetCurrentTime()
		{
			return _videoPlayer.time;
		}
		
		public override float GetPlaybackRate()
		{
			return _videoPlayer.playbackSpeed;
		}
		
		public override void SetPlaybackRate(float rate)
		{
			_videoPlayer.playbackSpeed = rate;
		}

		public override void MuteAudio(bool bMuted)
		{
			// If audioTrackCount is zero, no track is changed and the requested mute state is not
			// kept for later tracks.
			for (ushort i = 0; i < _videoPlayer.audioTrackCount; i++)
			{
				_videoPlayer.SetDirectAudioMute(i, bMuted);
			}
		}

		public override bool IsMuted()
		{
			// Reports muted as soon as any one track is muted, so with track 0 muted and track 1
			// unmuted the result is true; with no tracks it is false.
			for (ushort i = 0; i < _videoPlayer.audioTrackCount; i++)
			{
				if (_videoPlayer.GetDirectAudioMute(i))
					return true;
			}

			return false;
		}

		public override void SetVolume(float volume)
		{
			for (ushort i = 0; i < _videoPlayer.audioTrackCount; i++)
			{
				_videoPlayer.SetDirectAudioVolume(i, volume);
			}
		}
		
		public override float GetVolume()
		{
			// Only track 0's volume is read, because the loop returns on its first pass; 0 is
			// returned when there are no audio tracks.
			for (ushort i = 0; i < _videoPlayer.audioTrackCount; i++)
			{
				return _videoPlayer.GetDirectAudioVolume(i);
			}
			return 0;
		}
		
		public override void Update()
		{
			
		}
		
		public override void Render()
		{
			
		}
		
		public override void Dispose()
		{
			UnityEngine.Object.Destroy(_videoPlayer.gameObject);
		}
		#region Track Management
		internal override bool InternalIsChangedTracks(TrackType trackType)
		{
			return false;
		}

		internal override int InternalGetTrackCount(TrackType trackType)
		{
			return 0;
		}
		
		internal override bool InternalSetActiveTrack(TrackType trackType, int trackUid)
		{
			return false;
		}

		internal override TrackBase InternalGetTrackInfo(TrackType trackType, int trackIndex, ref bool isActiveTrack)
		{
			// Each supported track type describes a single track with id 0, labelled with the
			// current URL and marked active; any other enum value throws
			// ArgumentOutOfRangeException.
			switch (trackType)
			{
				case TrackType.Video:
					return new VideoTrack(0, _videoPlayer.url, "eu", true);
				case TrackType.Audio:
					return new AudioTrack(0, _videoPlayer.url, "en", true);
				case TrackType.Text:
					return new TextTrack(0, _videoPlayer.url, "eu", true);
				default:
					throw new ArgumentOutOfRangeException(nameof(trackType), trackType, null);
			}
		}
		
		#endregion
		#region Text cues
		internal override bool InternalIsChangedTextCue()
		{
			return false;
		}
		internal override string InternalGetCurrentTextCue()
		{
			return "";
		}
		#endregion

		public override double GetDuration()
		{
			return _videoPlayer.length;
		}

		public override int GetVideoWidth()
		{
			return (int)_videoPlayer.width;
		}

		public override int GetVideoHeight()
		{
			return (int)_videoPlayer.height;
		}

		public override float GetVideoFrameRate()
		{
			return _videoPlayer.frameRate;
		}

		public override bool HasAudio()
		{
			return _videoPlayer.audioTrackCount > 0;
		}
		public override bool HasVideo()
		{
			// A frameCount of zero, as before the clip is prepared, reports no video.
			return _videoPlayer.frameCount != 0;
		}
	}
	/// \endcond
}
