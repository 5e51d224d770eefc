// Stand-in for the Unity engine's assets: Sprite, Texture, Material, TextAsset, AudioClip and
// AnimationCurve. Art and sound are named blank placeholders.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object
	{
		public Sprite(string name)
		{
			this.name = name;
		}
	}

	public class Texture : Object
	{
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		public Material(string name)
		{
			this.name = name;
		}

		public Material(Material source)
		{
			name = source.name;
			properties = new Dictionary<string, object>(source.properties);
		}

		public void SetColor(string propertyName, Color color)
		{
			properties[propertyName] = color;
		}

		public Color GetColor(string propertyName)
		{
			object color;
			return properties.TryGetValue(propertyName, out color) ? (Color)color : default(Color);
		}

		public void SetTexture(string propertyName, Texture texture)
		{
			properties[propertyName] = texture;
		}

		public Texture GetTexture(string propertyName)
		{
			object texture;
			return properties.TryGetValue(propertyName, out texture) ? (Texture)texture : null;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }

		public TextAsset(string text)
		{
			this.text = text;
		}
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public struct Keyframe
	{
		public float time;
		public float value;

		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
		}
	}

	public class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys;
		}

		/// <summary>Straight lines between keys, clamped at the ends.</summary>
		public float Evaluate(float time)
		{
			// A curve with no keys throws here, where Unity's Evaluate gives zero; between keys
			// Unity follows the keys' tangents rather than straight lines.
			if (time <= keys[0].time)
				return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
			{
				if (time <= keys[i].time)
				{
					Keyframe from = keys[i - 1];
					Keyframe to = keys[i];
					return from.value + (to.value - from.value) * (time - from.time) / (to.time - from.time);
				}
			}
			return keys[keys.Length - 1].value;
		}
	}
}
