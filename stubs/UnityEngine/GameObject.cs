// Stand-in for the Unity engine's GameObject: name, tag, layer, active state, components and
// SendMessage by reflection.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool isPrefab;

		public string tag = "Untagged";
		public int layer;

		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.components.Add(transform);
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get
			{
				Transform parent = transform.parent;
				return active && (ReferenceEquals(parent, null) || parent.gameObject.activeInHierarchy);
			}
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			// Neither direction sends OnEnable or OnDisable, unlike Unity; turning an object on
			// only runs Awake for components not yet woken.
			active = value;
			if (value && !was)
				Engine.Activated(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(System.Type type)
		{
			Component component = (Component)System.Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			Engine.Added(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in components)
			{
				if (component is T found)
					return found;
			}
			return null;
		}

		/// <summary>Depth first: this object's components, then each child's in order.</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
		{
			List<T> found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> found) where T : Component
		{
			if (!includeInactive && !go.activeInHierarchy)
				return;
			foreach (Component component in go.components)
			{
				if (component is T match)
					found.Add(match);
			}
			foreach (Transform child in go.transform.children)
				Collect(child.gameObject, includeInactive, found);
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		/// <summary>Calls the method on every component that has it, with value when it takes one.</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component component in components.ToArray())
			{
				System.Reflection.MethodInfo method = Engine.Method(component.GetType(), methodName);
				if (method == null)
					continue;
				received = true;
				Engine.Call(component, method, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that no object carries gives null, even one not defined in the project, where
			// Unity throws for an undefined tag.
			foreach (GameObject go in Engine.objects)
			{
				if (go.tag == tag && Engine.InScene(go) && go.activeInHierarchy)
					return go;
			}
			return null;
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}
}
