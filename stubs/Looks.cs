// Stand-in for Unity's engine: sound, looks and animation. Nothing is drawn or heard:
// values are held, and what plays is printed as one line.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
	}

	public sealed class AudioSource : Behaviour
	{
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
		{
			Debug.Print("sound", clip.name + " at " + position);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			Debug.Print("sound", clip.name + " from " + name);
		}
	}

	public sealed class AudioListener : Behaviour
	{
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; }
	}

	public sealed class MeshRenderer : Renderer
	{
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
	}

	public sealed class TrailRenderer : Renderer
	{
		public float time { get; set; }
	}

	public sealed class TextMesh : Component
	{
		public string text { get; set; }
	}

	public sealed class Sprite : Object
	{
	}

	public class Material : Object
	{
		public Color color { get; set; }
		public Vector2 mainTextureOffset { get; set; }
	}

	public sealed class LightmapData
	{
	}

	public static class LightmapSettings
	{
		public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
	}

	public class Cloth : Component
	{
		public bool enabled { get; set; } = true;
		public Vector3 externalAcceleration { get; set; }
	}

	public class InteractiveCloth : Component
	{
		public bool enabled { get; set; } = true;
	}

	public sealed class Animator : Behaviour
	{
		HashSet<string> triggersSet = new HashSet<string>();

		public void SetTrigger(string name)
		{
			// a trigger stays set here once set; in Unity a transition that uses a trigger resets
			// it
			triggersSet.Add(name);
			Debug.Print("animator", this.name + ": " + name);
		}

		// host side: whether that trigger has been set
		public bool GetBool(string name) { return triggersSet.Contains(name); }

		internal override void Cloned(GameObject newOwner) { base.Cloned(newOwner); triggersSet = new HashSet<string>(); }
	}

	public sealed class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			// isPlaying stays true from here on, unlike Unity, where it turns false when the clip
			// ends
			isPlaying = true;
			Debug.Print("animation", name + " plays");
		}
	}
}
