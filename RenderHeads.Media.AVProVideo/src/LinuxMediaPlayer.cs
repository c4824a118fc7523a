#if (UNITY_LINUX || UNITY_EDITOR)

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using AOT;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace RenderHeads.Media.AVProVideo
{
	public class LinuxMediaPlayer : BaseMediaPlayer
	{	
								
		private static List<LinuxMediaPlayer> _instances = new List<LinuxMediaPlayer>();
		
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void VideoDataReceived(int mediaPlayerIndex, int dataLength, IntPtr data);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void LogReceived(string data);

		private static readonly VideoDataReceived _videoDataReceived = OnVideoDataReceived;
		private static readonly LogReceived _logReceived = OnLogReceived;

		
		private IntPtr _videoPtr = IntPtr.Zero;
		private Texture2D _rawTexture2D;
		private bool _notUsedFrame;
		private readonly object _frameLock = new object();
		
		private int _videoDataSize;

		private int _playerIndex;

		private bool _isLooped;

		public LinuxMediaPlayer()
		{
			lock (_instances)
				_instances.Add(this);
			
			_playerIndex = VLCPlayerProvider.CreatePlayer();
			SubscribeToVideoEvents();
		}

		private void SubscribeToVideoEvents()
		{
			VLCPlayerProvider.SetVideoReceivedEvent(Marshal.GetFunctionPointerForDelegate(_videoDataReceived));
			VLCPlayerProvider.SetLogReceivedEvent(Marshal.GetFunctionPointerForDelegate(_logReceived));
		}
		

		[MonoPInvokeCallback(typeof(LogReceived))]
		static void OnLogReceived(string data)
		{
			Debug.Log(data);
		}


		[MonoPInvokeCallback(typeof(VideoDataReceived))]
		private static void OnVideoDataReceived(int mediaPlayerIndex, int dataLength, IntPtr data)
		{
			if (_instances == null)
				return;
			
			lock (_instances)
				foreach (var instance in _instances)
					if (instance._playerIndex == mediaPlayerIndex)
						instance.OnVideoDataReceived(dataLength, data);
		}

		private void OnVideoDataReceived(int dataLength, IntPtr data)
		{
			if(!_rawTexture2D)
				return;

			lock (_frameLock)
			{
				_videoDataSize = dataLength;
				_videoPtr = data;
				_notUsedFrame = true;
			}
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
			return true;
		}

		internal override TrackBase InternalGetTrackInfo(TrackType trackType, int trackIndex, ref bool isActiveTrack)
		{
			return null;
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
		
		public override string GetVersion()
		{
			return "1.0";
		}
		public override string GetExpectedVersion()
		{
			return "1.0";
		}
		public override bool OpenMedia(string path, long offset, string customHttpHeaders, MediaHints mediaHints, int forceFileFormat = (int)FileFormat.UNKNOWN, bool startWithHighestBitrate = false)
		{
			return VLCPlayerProvider.OpenMedia(_playerIndex, path);
		}
		public override void CloseMedia()
		{
			VLCPlayerProvider.CloseMedia(_playerIndex);
			_videoDataSize = 0;
			_videoPtr = IntPtr.Zero;
			Texture2D.Destroy(_rawTexture2D);
		}
		public override void SetLooping(bool looping)
		{
			_isLooped = looping;
		}

		public override bool IsLooping()
		{
			return _isLooped;
		}

		public override bool HasMetaData()
		{
			return VLCPlayerProvider.HasMetadata(_playerIndex);
		}
		public override bool CanPlay()
		{
			return VLCPlayerProvider.CanPlay(_playerIndex);
		}
		public override bool IsPlaying()
		{
			return VLCPlayerProvider.IsPlaying(_playerIndex);
		}
		public override bool IsPaused()
		{
			return VLCPlayerProvider.IsPaused(_playerIndex);
		}
		public override bool IsFinished()
		{
			return VLCPlayerProvider.IsFinished(_playerIndex);
		}
		public override bool IsBuffering()
		{
			return false;
		}
		public override Texture GetTexture(int index = 0)
		{
			return _rawTexture2D;
		}
		
		public override int GetTextureFrameCount()
		{
			return HasMetaData() ? 1 : 0;
		}
		public override bool RequiresVerticalFlip()
		{	
			return true;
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
			VLCPlayerProvider.Play(_playerIndex);
		}
		public override void Pause()
		{
			VLCPlayerProvider.Pause(_playerIndex);
		}
		public override void Stop()
		{
			VLCPlayerProvider.Stop(_playerIndex);
		}
		public override void Seek(double time)
		{
			VLCPlayerProvider.Seek(_playerIndex, time);
		}
		public override void SeekFast(double time)
		{	
			Seek(time);
		}
		public override double GetCurrentTime()
		{
			return VLCPlayerProvider.GetCurrentTime(_playerIndex);
		}
		public override float GetPlaybackRate()
		{
			return VLCPlayerProvider.GetPlaybackRate(_playerIndex);
		}
		public override void SetPlaybackRate(float rate)
		{
			VLCPlayerProvider.SetPlaybackRate(_playerIndex, rate);
		}
		public override void MuteAudio(bool bMuted)
		{
			VLCPlayerProvider.SetMuted(_playerIndex, bMuted);
		}
		public override bool IsMuted()
		{
			return VLCPlayerProvider.IsMuted(_playerIndex);
		}
		public override void SetVolume(float volume)
		{
			VLCPlayerProvider.SetVolume(_playerIndex, volume);
		}
		public override float GetVolume()
		{
			return VLCPlayerProvider.GetVolume(_playerIndex);
		}
		public override void Update()
		{
			if (!_rawTexture2D && GetVideoWidth() != 0 && GetVideoHeight() != 0)
			{
				_rawTexture2D = new Texture2D(GetVideoWidth(), GetVideoHeight(), TextureFormat.RGB24, false, true);
			}
			
			if (IsFinished() && IsLooping())
			{
				VLCPlayerProvider.Stop(_playerIndex);
				VLCPlayerProvider.Play(_playerIndex);
			}
		}
		public override void Render()
		{
			lock (_frameLock)
				if (_rawTexture2D && _videoPtr != IntPtr.Zero
					  && _videoDataSize != 0 && _notUsedFrame)
				{
					_rawTexture2D.LoadRawTextureData(_videoPtr, _videoDataSize);
					_rawTexture2D.Apply();
					_notUsedFrame = false;
				}
		}
		public override void Dispose()
		{
			VLCPlayerProvider.DestroyPlayer(_playerIndex);
			lock (_instances)
				_instances.Remove(this);
			
			if (_instances.Count == 0)
				VLCPlayerProvider.SetVideoReceivedEvent(IntPtr.Zero);
		}
		
		public override double GetDuration()
		{
			return VLCPlayerProvider.GetDuration(_playerIndex);
		}
		public override int GetVideoWidth()
		{
			return VLCPlayerProvider.GetImageWidth(_playerIndex);
		}
		public override int GetVideoHeight()
		{
			return VLCPlayerProvider.GetImageHeight(_playerIndex);
		}
		public override float GetVideoFrameRate()
		{
			return VLCPlayerProvider.GetFrameRate(_playerIndex);
		}
		public override bool HasAudio()
		{
			return HasMetaData();
		}
		public override bool HasVideo()
		{
			return HasMetaData();
		}
	}
}
#endif
