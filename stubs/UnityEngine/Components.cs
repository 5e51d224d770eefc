// Stand-in for the Unity engine's built-in components: SpriteRenderer, ParticleSystem, AudioSource,
// colliders, Camera (orthographic), Physics and Physics2D.
namespace UnityEngine
{
	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
		public int sortingOrder;
	}

	public class ParticleSystem : Component
	{
		public float emissionRate;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	/// <summary>Plays until its clip's length has passed, unless looping; Play after Pause resumes.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		bool playing;
		bool paused;
		float startTime;
		float pausedAt;

		public bool isPlaying
		{
			get { return playing && (loop || Time.time - startTime < clip.length); }
		}

		public void Play()
		{
			startTime = paused ? Time.time - pausedAt : Time.time;
			playing = true;
			paused = false;
		}

		public void Pause()
		{
			if (!isPlaying)
				return;
			pausedAt = Time.time - startTime;
			playing = false;
			paused = true;
		}

		public void Stop()
		{
			playing = false;
			paused = false;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
	}

	public class Collider2D : Behaviour
	{
	}

	public class CircleCollider2D : Collider2D
	{
		public Vector2 center;
		public float radius = 0.5f;
	}

	/// <summary>Orthographic around its position: the screen spans 2 * size in height.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		/// <summary>The camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		public float aspect
		{
			// The rect field is ignored here and in the conversions below, unlike Unity, which
			// works from the camera's viewport rect.
			get { return (float)Screen.width / Screen.height; }
		}

		public Vector3 ScreenToWorldPoint(Vector3 point)
		{
			Vector3 center = transform.position;
			return new Vector3(center.x + (point.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect,
				center.y + (point.y / Screen.height - 0.5f) * 2f * orthographicSize, center.z + point.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 point)
		{
			Vector3 center = transform.position;
			return new Vector3((point.x - center.x) / (2f * orthographicSize * aspect) + 0.5f,
				(point.y - center.y) / (2f * orthographicSize) + 0.5f, point.z - center.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			Vector3 viewport = WorldToViewportPoint(point);
			return new Vector3(viewport.x * Screen.width, viewport.y * Screen.height, viewport.z);
		}

		public Ray ScreenPointToRay(Vector3 point)
		{
			return new Ray(ScreenToWorldPoint(point), new Vector3(0f, 0f, 1f));
		}
	}

	public static class Physics
	{
		/// <summary>The scenes hold no 3D geometry, so nothing is hit.</summary>
		public static bool Raycast(Ray ray, float distance, int layerMask)
		{
			return false;
		}
	}

	public static class Physics2D
	{
		/// <summary>The first enabled circle collider on a layer in the mask that meets the circle.</summary>
		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
		{
			foreach (CircleCollider2D circle in Engine.Find<CircleCollider2D>(false))
			{
				if (!circle.enabled || (layerMask & (1 << circle.gameObject.layer)) == 0)
					continue;
				// The transform's scale is applied neither to the offset nor to the radius, unlike
				// Unity's 2D physics, which scales both.
				Vector2 at = (Vector2)circle.transform.position + circle.center;
				float dx = at.x - point.x;
				float dy = at.y - point.y;
				float reach = radius + circle.radius;
				if (dx * dx + dy * dy <= reach * reach)
					return circle;
			}
			return null;
		}
	}
}
