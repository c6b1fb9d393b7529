// Stand-in for the Unity engine's assets and their components: sounds are printed, not played;
// textures hold the bytes they were made from; nothing is drawn.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		// An AudioClip for each sound file in Resources/PATH beside the game assembly.
		public static Object[] LoadAll(string path)
		{
			string folder = Path.Combine(Path.GetDirectoryName(Engine.game.Location), "Resources", path);
			return Directory.GetFiles(folder)
				.Select(file => (Object)new AudioClip { name = Path.GetFileNameWithoutExtension(file) })
				.ToArray();
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("[sound] " + clip.name);
		}
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public Texture2D(byte[] data)
		{
			this.data = data;
		}

		public byte[] data { get; }
	}

	public class Sprite : Object
	{
		public Texture texture;
	}

	public class Camera : Component
	{
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public float orthographicSize = 5f;
	}
}
