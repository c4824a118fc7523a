// Stand-in for the engine's Texture2D: it holds the raw pixels loaded into it and renders nothing.
using System;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public class Texture2D : Texture
	{
		private byte[] _data;

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear)
		{
			this.width = width;
			this.height = height;
			_data = new byte[width * height * 3];
		}

		public void LoadRawTextureData(IntPtr data, int size)
		{
			_data = new byte[size];
			Marshal.Copy(data, _data, 0, size);
		}

		public void Apply()
		{
		}

		public byte[] GetRawTextureData()
		{
			return _data;
		}
	}
}
