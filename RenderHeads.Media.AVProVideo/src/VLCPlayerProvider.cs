/*
 * Exposes a native plugin's C-style playback functions to managed code as static P/Invoke methods.
 * A caller gets an integer handle from CreatePlayer, passes it as playerIndex to each per-player
 * call, and releases it with DestroyPlayer. The two event setters take raw function pointers and
 * no handle, so they apply to the whole plugin rather than one player. Every import uses the Cdecl
 * calling convention.
 */
using System.Runtime.InteropServices;
using System;
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
    public static class VLCPlayerProvider
    {
        /// <summary>
        /// Every DllImport points at this constant, so the runtime resolves one native library name
        /// for each platform. Renaming the binary needs only this change.
        /// </summary>
        private const string VLCUnityPlugin = "VLCUnityPlugin";

        [DllImport(VLCUnityPlugin, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CreatePlayer();

        [DllImport(VLCUnityPlugin, CallingConvention = CallingConvention.Cdecl)]
        public static extern void DestroyPlayer(int playerIndex);

        /// <summary>
        /// The path is marshaled as a null-terminated LPStr string. The bool result uses default
        /// marshaling, a 4-byte BOOL, so the native side must return an int-sized value.
        /// </summary>
        [DllImport(VLCUnityPlugin, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool OpenMedia(int playerIndex, [MarshalAs(UnmanagedType.LPStr)] string path);

        [DllImport(VLCUnityPlugin, CallingConvention = CallingConvention.Cdecl)]
        public static extern void CloseMedia(int playerIndex);

        [DllImport(VLCUnityPlugin, CallingConvention = CallingConvention.Cdecl)]
        public static extern void Play(int playerIndex);

        [DllImport(VLCUnityPlugin, CallingConvention = CallingConvention.Cdecl)]
        public static extern void Pause(int playerIndex);

        [DllImport(VLCUnityPlugin, CallingConvention = CallingConvention.Cdecl)]
        public static extern void Stop(int playerIndex);

        [DllImport(VLCUnityPlugin, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool HasMetadata(int playerIndex);

        [DllImport(VLCUnityPlugin, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetImageWidth(int playerIndex);

        [DllImport(VLCUnityPlugin, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetImageHeight(int playerIndex);

        [DllImport(VLCUnityPlugin, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool IsPlaying(int playerIndex);

        [DllImport(VLCUnityPlugin, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool IsPaused(int playerIndex);

        [DllImport(VLCUnityPlugin, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool IsStopped(int playerIndex);

        [DllImport(VLCUnityPlugin, CallingConvention = CallingConvention.Cdecl)]
        public static extern double GetDuration(int playerIndex);

        [DllImport(VLCUnityPlugin, CallingConvention = CallingConvention.Cdecl)]
        public static extern double GetCurrentTime(int playerIndex);

        /// <summary>
        /// The IntPtr must be a function pointer, such as one from
        /// Marshal.GetFunctionPointerForDelegate. The source delegate must stay referenced for as
        /// long as the plugin may call it, or the garbage collector can reclaim it.
        /// </summary>
        [DllImport(VLCUnityPlugin, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetVideoReceivedEvent(IntPtr dataReceived);

        /// <summary>
        /// The same delegate-lifetime rule applies to this log callback pointer.
        /// </summary>
        [DllImport(VLCUnityPlugin, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetLogReceivedEvent(IntPtr dataReceived);

        [DllImport(VLCUnityPlugin, CallingConvention = CallingConvention.Cdecl)]
        public static extern float GetVolume(int playerIndex);

        [DllImport(VLCUnityPlugin, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetVolume(int playerIndex, float volume);

        /// <summary>
        /// The time is a double, the same type that GetDuration and GetCurrentTime return, so
        /// values read from them can be passed back unchanged.
        /// </summary>
        [DllImport(VLCUnityPlugin, CallingConvention = CallingConvention.Cdecl)]
        public static extern void Seek(int playerIndex, double time);

        [DllImport(VLCUnityPlugin, CallingConvention = CallingConvention.Cdecl)]
        public static extern float GetFrameRate(int playerIndex);

        [DllImport(VLCUnityPlugin, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetPlaybackRate(int playerIndex, float rate);

        [DllImport(VLCUnityPlugin, CallingConvention = CallingConvention.Cdecl)]
        public static extern float GetPlaybackRate(int playerIndex);

        [DllImport(VLCUnityPlugin, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool IsMuted(int playerIndex);

        /// <summary>
        /// The bool parameter is also marshaled as a 4-byte BOOL by default.
        /// </summary>
        [DllImport(VLCUnityPlugin, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetMuted(int playerIndex, bool isMuted);

        [DllImport(VLCUnityPlugin, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool IsFinished(int playerIndex);

        [DllImport(VLCUnityPlugin, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool CanPlay(int playerIndex);
    }
}
