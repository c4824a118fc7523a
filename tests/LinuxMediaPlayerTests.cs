/*
 * Integration tests for LinuxMediaPlayer that open real clip files and drive the player through a
 * simulated frame loop. They check clip facts, pixel colours, transport state, seeking, audio
 * settings and the texture that replaces the old one on reopen. xUnit makes a new instance for
 * each test, so every test gets its own player, which Dispose releases.
 */
using System;
using System.IO;
using System.Threading;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using Xunit;

public class LinuxMediaPlayerTests : IDisposable
{
	private readonly LinuxMediaPlayer _player = new LinuxMediaPlayer();

	public void Dispose()
	{
		_player.Dispose();
	}

	private bool Open(string name)
	{
		// Clip names resolve against the test assembly's directory, so the .mp4 files must be
		// copied to the output folder.
		return _player.OpenMedia(Path.Combine(AppContext.BaseDirectory, name), 0, null, new MediaHints());
	}

	// Drives the player as the engine's frame loop does until the condition holds, for eight seconds at most.
	private bool Frames(Func<bool> condition)
	{
		// Each tick sleeps about one 16 ms frame, then calls Update before Render; the condition
		// is checked once more after the loop, so a final tick that meets it still counts.
		for (var i = 0; i < 500 && !condition(); i++)
		{
			Thread.Sleep(16);
			_player.Update();
			_player.Render();
		}
		return condition();
	}

	private byte[] Pixels()
	{
		// Returns null while there is no texture or the texture is not a Texture2D, which is why
		// callers index the result with ?[].
		return (_player.GetTexture() as Texture2D)?.GetRawTextureData();
	}

	[Fact]
	public void OpenReadsTheFactsAndAMissingFileIsLogged()
	{
		Assert.True(Open("red.mp4"));
		Assert.Equal((32, 32, 10f), (_player.GetVideoWidth(), _player.GetVideoHeight(), _player.GetVideoFrameRate()));
		Assert.Equal(2, _player.GetDuration(), 1);
		Assert.True(_player.HasVideo() && _player.HasAudio() && _player.CanPlay());

		// Debug.Log writes to standard output, so the output is captured to find the logged name,
		// and finally restores it even if the assertion fails.
		var console = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try
		{
			Assert.False(Open("missing.mp4"));
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.Contains("missing.mp4", log.ToString());
		Assert.False(_player.HasVideo());
	}

	[Fact]
	public void PlayedFramesReachTheTexture()
	{
		Assert.True(Open("red.mp4"));
		_player.Play();
		Assert.True(Frames(() => Pixels()?[0] > 200));
		// Pixels are RGB24 at three bytes each, so red must be high and green and blue low, and 32
		// × 32 × 3 = 3072 bytes fill the texture.
		Assert.True(Pixels()[1] < 60 && Pixels()[2] < 60);
		Assert.Equal(32 * 32 * 3, Pixels().Length);
		Assert.True(_player.IsPlaying());
	}

	[Fact]
	public void PauseStopFinishAndLoop()
	{
		Assert.True(Open("blue.mp4"));
		_player.Play();
		Assert.True(Frames(_player.IsPlaying));
		_player.Pause();
		Assert.True(Frames(_player.IsPaused));
		_player.Stop();
		Assert.False(_player.IsPlaying() || _player.IsPaused());
		_player.Play();
		Assert.True(Frames(_player.IsFinished));
		// An extra Update after the end must leave a non-looping player finished; once looping is
		// enabled, the next Update clears finished and playback resumes.
		_player.Update();
		Assert.True(_player.IsFinished());

		_player.SetLooping(true);
		_player.Update();
		Assert.False(_player.IsFinished());
		Assert.True(Frames(_player.IsPlaying));
	}

	[Fact]
	public void SeekRateVolumeAndMute()
	{
		Assert.True(Open("red.mp4"));
		_player.Play();
		Assert.True(Frames(_player.IsPlaying));
		_player.Pause();
		Assert.True(Frames(_player.IsPaused));
		_player.Seek(1.5);
		Assert.True(Frames(() => Math.Abs(_player.GetCurrentTime() - 1.5) < 0.2));

		_player.SetPlaybackRate(2);
		_player.SetVolume(0.25f);
		_player.MuteAudio(true);
		Assert.Equal((2f, 0.25f, true), (_player.GetPlaybackRate(), _player.GetVolume(), _player.IsMuted()));
	}

	[Fact]
	public void ReopeningMakesATextureOfTheNewSize()
	{
		Assert.True(Open("red.mp4"));
		_player.Update();
		var first = _player.GetTexture();
		_player.CloseMedia();
		Assert.False(first);

		Assert.True(Open("blue.mp4"));
		_player.Play();
		Assert.True(Frames(() => Pixels()?[2] > 200));
		// blue.mp4 is 48 × 16, so a texture of that size must replace the closed 32 × 32 one; blue
		// is byte 2 of each pixel.
		Assert.Equal((48, 16), (_player.GetTexture().width, _player.GetTexture().height));
		Assert.True(Pixels()[0] < 60);
	}
}
