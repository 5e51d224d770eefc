// Stand-in for the Unity engine's UnityEngine.Object: a name, Instantiate, Destroy, the scene lookups,
// and Unity's rule that a destroyed object compares equal to null.
namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static Object Instantiate(Object original)
		{
			return Engine.Clone(original);
		}

		public static void Destroy(Object obj)
		{
			Engine.Destroy(obj);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			T[] found = Engine.Find<T>(false);
			return found.Length > 0 ? found[0] : null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.Find<T>(false);
		}
	}

	public static class Resources
	{
		/// <summary>Every T of the loaded scene, active or not; prefabs are not in the scene.</summary>
		public static T[] FindObjectsOfTypeAll<T>() where T : Object
		{
			return Engine.Find<T>(true);
		}
	}
}
