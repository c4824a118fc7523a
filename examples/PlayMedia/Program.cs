// Does the engine's part for one player: creates it, opens the media, plays it and drives it each frame.
// PlayMedia <linux|unity> <media path> [seconds]
using System;
using System.Diagnostics;
using System.Threading;
using RenderHeads.Media.AVProVideo;
using UnityEngine;

// Picks a player by the first argument, opens and plays the media, then updates and renders it
// about every 16 ms until the time limit or its end, printing status once a second, and finally
// prints the media's facts.
BaseMediaPlayer player = args[0] == "linux" ? new LinuxMediaPlayer() : new UnityMediaPlayer();
if (!player.OpenMedia(args[1], 0, null, new MediaHints()))
{
	Console.WriteLine($"Cannot open {args[1]}");
	return 1;
}

player.Play();
var seconds = args.Length > 2 ? double.Parse(args[2]) : 10;
var clock = Stopwatch.StartNew();
// Starting at -1 makes the first pass, at second 0, print.
var printed = -1;
while (clock.Elapsed.TotalSeconds < seconds && !player.IsFinished())
{
	player.Update();
	player.Render();
	if ((int)clock.Elapsed.TotalSeconds > printed)
	{
		printed = (int)clock.Elapsed.TotalSeconds;
		var texture = player.GetTexture() as Texture2D;
		// A null or destroyed texture converts to false; otherwise its first three bytes print as
		// hex.
		var pixel = texture ? BitConverter.ToString(texture.GetRawTextureData(), 0, 3) : "none";
		Console.WriteLine($"time {player.GetCurrentTime():0.00}s playing {player.IsPlaying()} texture {(texture ? $"{texture.width}x{texture.height}" : "none")} first pixel {pixel}");
	}
	Thread.Sleep(16);
}

Console.WriteLine($"duration {player.GetDuration():0.00}s, {player.GetVideoFrameRate()} fps, {player.GetVideoWidth()}x{player.GetVideoHeight()}");
player.CloseMedia();
player.Dispose();
return 0;
