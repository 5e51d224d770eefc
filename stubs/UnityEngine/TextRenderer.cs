// Stand-in for the Unity engine's renderer: text. Look() tells what a player would see now: the
// visible UI panels, the texts of the labels and the images on them, the buttons that can be clicked, the world's
// sprites with their positions, the colour of what is tinted, the emitting particle systems and the sounds
// that are playing.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UnityEngine
{
	public static class TextRenderer
	{
		public static string Look()
		{
			StringBuilder text = new StringBuilder();
			List<string> panels = new List<string>();
			foreach (UIPanel panel in Engine.Find<UIPanel>(false))
			{
				if (Visible(panel.transform))
					panels.Add(panel.name);
			}
			text.AppendLine("panels: " + string.Join(", ", panels));
			foreach (UILabel label in Engine.Find<UILabel>(false))
			{
				if (label.alpha > 0f && Visible(label.transform) && label.text != "")
					text.AppendLine("  " + label.name + ": " + label.text);
			}
			foreach (UI2DSprite image in Engine.Find<UI2DSprite>(false))
			{
				if (image.sprite2D != null && image.alpha > 0f && Visible(image.transform))
					text.AppendLine("  image " + image.name + ": " + image.sprite2D.name
						+ Tint(image.material != null ? image.material.GetColor("_Color") : image.color));
			}
			List<string> buttons = new List<string>();
			foreach (GameObject go in Clickable())
				buttons.Add(go.name);
			text.AppendLine("buttons: " + string.Join(", ", buttons));
			Camera camera = Camera.main;
			foreach (SpriteRenderer sprite in Engine.Find<SpriteRenderer>(false))
			{
				if (sprite.sprite == null || sprite.color.a <= 0f)
					continue;
				Vector3 at = sprite.transform.position;
				Vector3 screen = camera.WorldToScreenPoint(at);
				text.AppendLine(string.Format(CultureInfo.InvariantCulture, "sprite {0}: {1} at {2:F2} {3:F2} (screen {4:F0} {5:F0}){6}",
					sprite.name, sprite.sprite.name, at.x, at.y, screen.x, screen.y, Tint(sprite.color)));
			}
			foreach (ParticleSystem particles in Engine.Find<ParticleSystem>(false))
			{
				if (particles.isPlaying && particles.emissionRate > 0f)
					text.AppendLine("particles: " + particles.name);
			}
			foreach (AudioSource source in Engine.Find<AudioSource>(false))
			{
				if (source.isPlaying)
					text.AppendLine(string.Format(CultureInfo.InvariantCulture, "sound: {0} volume {1:F2}", source.clip.name, source.volume));
			}
			return text.ToString();
		}

		/// <summary>Unity's form of a colour that is not white, after a space; nothing for white.</summary>
		static string Tint(Color color)
		{
			return color.r == 1f && color.g == 1f && color.b == 1f ? "" : " tinted " + color;
		}

		/// <summary>Active, and every panel on it or above it has alpha above 0.</summary>
		static bool Visible(Transform transform)
		{
			if (!transform.gameObject.activeInHierarchy)
				return false;
			bool inPanel = false;
			for (Transform t = transform; !ReferenceEquals(t, null); t = t.parent)
			{
				UIPanel panel = t.GetComponent<UIPanel>();
				if (panel != null && panel.alpha <= 0f)
					return false;
				inPanel |= panel != null;
			}
			return inPanel;
		}

		/// <summary>The active objects with an enabled collider, as NGUI's camera can hit them.</summary>
		public static List<GameObject> Clickable()
		{
			List<GameObject> found = new List<GameObject>();
			foreach (Collider collider in Engine.Find<Collider>(false))
			{
				if (collider.enabled)
					found.Add(collider.gameObject);
			}
			return found;
		}
	}
}
