// Stand-in for UnityEngine's built-in components and assets the game uses: renderers, sprites,
// textures, materials, audio sources, cameras, particle systems, Animator and AnimationCurve.
// They hold what the game sets and reads; nothing is drawn or played.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect };
		}
	}

	public class AudioClip : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		private Material _material;

		public bool enabled = true;
		public int sortingOrder;
		public int sortingLayerID;
		public string sortingLayerName = "Default";

		public Material sharedMaterial
		{
			get { return _material ?? (_material = new Material()); }
			set { _material = value; }
		}
		/// <summary>
		/// Both properties give the same object, so changing material also changes sharedMaterial,
		/// whereas in Unity reading material gives the renderer its own copy.
		/// </summary>
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Renderer
	{
		public float time;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop, mute;

		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying stays true until Pause or Stop, unlike Unity, where it turns false when a
		/// non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void PlayDelayed(float delay) { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float orthographicSize = 5f;
		public bool orthographic = true;

		public float aspect { get { return (float)pixelWidth / pixelHeight; } }
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }

		/// <summary>The camera tagged MainCamera, else the first camera.</summary>
		public static Camera main
		{
			get
			{
				var cams = FindObjectsOfType<Camera>();
				// Unity gives null when no camera is tagged MainCamera, but here the first camera
				// found is returned instead.
				return cams.FirstOrDefault(c => c.tag == "MainCamera") ?? cams.FirstOrDefault();
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float unitsPerPixel = 2f * orthographicSize / pixelHeight;
			var pos = transform.position;
			return new Vector3(pos.x + (p.x - pixelWidth / 2f) * unitsPerPixel, pos.y + (p.y - pixelHeight / 2f) * unitsPerPixel, pos.z + p.z);
		}
	}

	public class ParticleSystem : Component
	{
		public float startSize = 1f;
		public int particleCount { get; private set; }
		public bool isPlaying { get; private set; }

		public void Play() { Play(true); }
		public void Play(bool withChildren) { isPlaying = true; }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { isPlaying = false; }
		public void Emit(int count) { particleCount += count; }
	}

	public class Animator : Behaviour { }

	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	/// <summary>Linear between its keys; a curve with no keys is the line from (0,0) to (1,1).</summary>
	public class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public float Evaluate(float time)
		{
			if (keys == null || keys.Length == 0) return time;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (time <= keys[i].time)
				{
					var a = keys[i - 1]; var b = keys[i];
					return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
				}
			return keys[keys.Length - 1].value;
		}
	}
}
