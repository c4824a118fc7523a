/*
 * Unit tests for UnityMediaPlayer. They reach its VideoPlayer through reflection, set clip facts
 * on it directly, and check that the wrapper's controls, audio settings, state queries, track info
 * and disposal follow it.
 */
using System;
using System.Reflection;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.Video;
using Xunit;

public class UnityMediaPlayerTests
{
	private readonly UnityMediaPlayer _player = new UnityMediaPlayer();

	/// <summary>
	/// Reads the private _videoPlayer field; if that field is renamed, GetField returns null and
	/// every test that uses this property fails.
	/// </summary>
	private VideoPlayer VideoPlayer => (VideoPlayer)typeof(UnityMediaPlayer).GetField("_videoPlayer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_player);

	[Fact]
	public void OpenSetsAUrlAndTheControlsReachTheVideoPlayer()
	{
		Assert.True(_player.OpenMedia("clip.mp4", 0, null, new MediaHints()));
		Assert.Equal(VideoSource.Url, VideoPlayer.source);
		Assert.Equal("clip.mp4", VideoPlayer.url);
		_player.SetLooping(true);
		Assert.True(_player.IsLooping());
		_player.Play();
		Assert.True(_player.IsPlaying() && _player.CanPlay() && _player.HasMetaData());
		_player.Seek(1.5);
		Assert.Equal(1.5, _player.GetCurrentTime());
		_player.Pause();
		Assert.True(_player.IsPaused());
		_player.Stop();
		Assert.False(_player.IsPlaying() || _player.IsPaused());
		Assert.Equal(0, _player.GetCurrentTime());
		_player.SetPlaybackRate(2);
		Assert.Equal(2, _player.GetPlaybackRate());
	}

	[Fact]
	public void MuteAndVolumeCoverEveryAudioTrack()
	{
		// With no audio tracks there is nowhere to apply mute or volume, so the test expects the
		// player to report not muted and a volume of 0.
		_player.MuteAudio(true);
		_player.SetVolume(0.5f);
		Assert.False(_player.IsMuted());
		Assert.Equal(0, _player.GetVolume());

		// With two tracks, track 1 must receive the mute and volume settings too, not only track
		// 0.
		VideoPlayer.audioTrackCount = 2;
		_player.MuteAudio(true);
		_player.SetVolume(0.5f);
		Assert.True(VideoPlayer.GetDirectAudioMute(1));
		Assert.Equal(0.5f, VideoPlayer.GetDirectAudioVolume(1));
		// Unmuting only track 0 must still report muted, because track 1 stays muted.
		VideoPlayer.SetDirectAudioMute(0, false);
		Assert.True(_player.IsMuted());
		Assert.Equal(0.5f, _player.GetVolume());
		Assert.True(_player.HasAudio());
	}

	[Fact]
	public void FinishedBufferingAndMetadataFollowTheVideoPlayer()
	{
		// VideoPlayer.isPrepared stays false until Play, so a new player is expected to report
		// buffering.
		Assert.True(_player.IsBuffering());
		Assert.False(_player.IsFinished());

		var texture = new Texture2D(4, 2, TextureFormat.RGB24, false, true);
		VideoPlayer.frameCount = 10;
		VideoPlayer.width = 4;
		VideoPlayer.texture = texture;
		Assert.False(_player.IsFinished());
		// frame starts at -1; with frameCount 10 the last index is 9, so finished is expected at
		// frame 9 and not before.
		VideoPlayer.frame = 9;
		Assert.True(_player.IsFinished());
		_player.Play();
		Assert.False(_player.IsBuffering());
		Assert.Same(texture, _player.GetTexture());
		Assert.Equal(10, _player.GetTextureFrameCount());
		Assert.Equal(4, _player.GetVideoWidth());
		Assert.True(_player.HasVideo());
	}

	[Fact]
	public void TrackInfoIsBuiltFromTheUrl()
	{
		var isActive = false;
		_player.OpenMedia("clip.mp4", 0, null, new MediaHints());
		var video = Assert.IsType<VideoTrack>(_player.InternalGetTrackInfo(TrackType.Video, 0, ref isActive));
		var audio = Assert.IsType<AudioTrack>(_player.InternalGetTrackInfo(TrackType.Audio, 0, ref isActive));
		var text = Assert.IsType<TextTrack>(_player.InternalGetTrackInfo(TrackType.Text, 0, ref isActive));
		Assert.Equal(("clip.mp4", "eu", true), (video.Name, video.Language, video.IsDefault));
		Assert.Equal(("clip.mp4", "en"), (audio.Name, audio.Language));
		Assert.Equal("eu", text.Language);
		// A value outside TrackType must throw rather than return a track.
		Assert.Throws<ArgumentOutOfRangeException>(() => _player.InternalGetTrackInfo((TrackType)3, 0, ref isActive));
		Assert.Equal(_player.GetVersion(), _player.GetExpectedVersion());
	}

	[Fact]
	public void DisposeDestroysTheVideoPlayer()
	{
		var videoPlayer = VideoPlayer;
		_player.Dispose();
		// Dispose must destroy the VideoPlayer or its GameObject; either one makes it convert to
		// false.
		Assert.False(videoPlayer);
	}
}
