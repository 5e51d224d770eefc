// Stand-in for the Unity engine's player loop: the loaded scene and its registered builders, the
// lifecycle (Awake, Start, Update, LateUpdate, Invoke, coroutines), Instantiate, Destroy, scene
// loading and quitting. The host (Program.cs) registers the scenes and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Routine> routines = new List<Routine>();
		static bool building;
		static string levelToLoad;
		static AsyncOperation loadOperation;

		/// <summary>False once Application.Quit has run.</summary>
		public static bool running { get; private set; }

		class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float time;
		}

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
		}

		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
		}

		/// <summary>Starts the player: time from zero, then the named scene.</summary>
		public static void Start(string sceneName)
		{
			Time.time = 0f;
			running = true;
			Input.EndFrame();
			Load(sceneName);
		}

		/// <summary>A GameObject outside the scene: it gets no messages and no lookup finds it.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject prefab = new GameObject(name);
			prefab.isPrefab = true;
			return prefab;
		}

		static void Load(string sceneName)
		{
			foreach (GameObject go in objects)
				go.destroyed = true;
			foreach (Component component in components)
				component.destroyed = true;
			objects.Clear();
			components.Clear();
			invokes.Clear();
			routines.Clear();

			building = true;
			scenes[sceneName]();
			building = false;

			foreach (Component component in components.ToArray())
				Awake(component);
		}

		internal static AsyncOperation LoadLater(string sceneName)
		{
			levelToLoad = sceneName;
			loadOperation = new AsyncOperation();
			return loadOperation;
		}

		internal static void Quit()
		{
			foreach (Behaviour behaviour in Find<Behaviour>(false))
				Send(behaviour, "OnApplicationQuit");
			running = false;
		}

		/// <summary>One frame: time moves on, Start, Update, animators, LateUpdate, then Invokes and coroutines.</summary>
		public static void Frame()
		{
			Time.deltaTime = FrameTime;
			Time.time += FrameTime;

			Behaviour[] behaviours = Find<Behaviour>(false);
			foreach (Behaviour behaviour in behaviours)
				StartOnce(behaviour);
			foreach (Behaviour behaviour in behaviours)
			{
				if (!Runs(behaviour))
					continue;
				StartOnce(behaviour);
				Send(behaviour, "Update");
			}
			foreach (Animator animator in Find<Animator>(false))
			{
				if (Runs(animator))
					animator.Tick(Time.deltaTime);
			}
			foreach (Behaviour behaviour in behaviours)
			{
				if (Runs(behaviour))
					Send(behaviour, "LateUpdate");
			}

			foreach (Invocation invocation in invokes.ToArray())
			{
				if (invocation.time > Time.time)
					continue;
				invokes.Remove(invocation);
				if (invocation.target)
					Send(invocation.target, invocation.method);
			}
			// Coroutines step after LateUpdate here, where Unity resumes those that yielded null
			// between Update and LateUpdate. Any yielded value other than an unfinished
			// AsyncOperation resumes the next frame, so a WaitForSeconds does not wait as it does
			// in Unity.
			foreach (Routine routine in routines.ToArray())
				Step(routine);

			Input.EndFrame();

			if (levelToLoad != null)
			{
				string sceneName = levelToLoad;
				levelToLoad = null;
				Load(sceneName);
				loadOperation.isDone = true;
			}
		}

		static bool Runs(Behaviour behaviour)
		{
			return !behaviour.destroyed && behaviour.awoken && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
		}

		static void StartOnce(Behaviour behaviour)
		{
			if (behaviour.started || !Runs(behaviour))
				return;
			behaviour.started = true;
			Send(behaviour, "Start");
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float delay)
		{
			invokes.Add(new Invocation { target = target, method = method, time = Time.time + delay });
		}

		internal static void AddRoutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine routine = new Routine { owner = owner, body = body };
			routines.Add(routine);
			Step(routine);
		}

		static void Step(Routine routine)
		{
			AsyncOperation waiting = routine.body.Current as AsyncOperation;
			if (waiting != null && !waiting.isDone)
				return;
			// Only a destroyed owner ends a routine; deactivating its GameObject does not stop it,
			// unlike Unity.
			if (!routine.owner || !routine.body.MoveNext())
				routines.Remove(routine);
		}

		internal static bool InScene(GameObject go)
		{
			if (go.destroyed)
				return false;
			Transform root = go.transform;
			while (!ReferenceEquals(root.parent, null))
				root = root.parent;
			return !root.gameObject.isPrefab;
		}

		internal static T[] Find<T>(bool includeInactive) where T : Object
		{
			List<T> found = new List<T>();
			foreach (Component component in components)
			{
				if (component is T match && InScene(component.gameObject) && (includeInactive || component.gameObject.activeInHierarchy))
					found.Add(match);
			}
			return found.ToArray();
		}

		internal static void Added(Component component)
		{
			components.Add(component);
			Awake(component);
		}

		/// <summary>Awake for the components under go that are now active and have not had it.</summary>
		internal static void Activated(GameObject go)
		{
			foreach (Component component in components.ToArray())
			{
				for (Transform t = component.transform; !ReferenceEquals(t, null); t = t.parent)
				{
					if (t.gameObject == go)
					{
						Awake(component);
						break;
					}
				}
			}
		}

		static void Awake(Component component)
		{
			if (building || component.awoken || component.destroyed || !InScene(component.gameObject) || !component.gameObject.activeInHierarchy)
				return;
			// No OnEnable follows Awake here, unlike Unity, which sends it to enabled behaviours.
			component.awoken = true;
			Send(component, "Awake");
		}

		/// <summary>A method of the component's class or its bases, public or not, with at most one parameter.</summary>
		internal static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
			{
				foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (found == null && method.Name == name && method.GetParameters().Length <= 1)
						found = method;
				}
			}
			methods[key] = found;
			return found;
		}

		/// <summary>Calls the named method of the target, when it has one, with no argument.</summary>
		internal static void Send(object target, string name)
		{
			Call(target, Method(target.GetType(), name), null);
		}

		internal static void Call(object target, MethodInfo method, object value)
		{
			if (method == null)
				return;
			try
			{
				method.Invoke(target, method.GetParameters().Length == 1 ? new object[] { value } : null);
			}
			catch (TargetInvocationException e)
			{
				// The receiver's exception is rethrown with its own stack trace and escapes the
				// frame, where Unity logs an exception from Update or a message and goes on with
				// the other objects.
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		/// <summary>
		/// Destruction takes effect at once, so the object compares equal to null right after this
		/// call, unlike Unity, which delays it until after the current Update loop.
		/// </summary>
		internal static void Destroy(Object obj)
		{
			if (obj is null)
				return;
			GameObject go = obj as GameObject;
			Component component = obj as Component;
			if (go != null)
			{
				go.transform.parent = null;
				DestroyTree(go);
			}
			else if (component != null)
			{
				component.destroyed = true;
				component.gameObject.components.Remove(component);
			}
			else
			{
				obj.destroyed = true;
			}
		}

		static void DestroyTree(GameObject go)
		{
			go.destroyed = true;
			foreach (Component component in go.components)
				component.destroyed = true;
			foreach (Transform child in go.transform.children)
				DestroyTree(child.gameObject);
		}

		/// <summary>
		/// Copies the whole GameObject of original with its components' fields; references to parts of
		/// the original point at the same parts of the copy. The copy joins the scene as "name(Clone)".
		/// </summary>
		internal static Object Clone(Object original)
		{
			GameObject source = original as GameObject;
			if (source == null)
				source = ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = source.transform.position;
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, map);
			}
			foreach (Object part in map.Values)
			{
				if (part is Component)
					Awake((Component)part);
			}
			return map[original];
		}

		static GameObject CopyTree(GameObject from, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject to = new GameObject(from.name);
			to.tag = from.tag;
			to.layer = from.layer;
			to.active = from.active;
			to.transform.parent = parent;
			to.transform.localPosition = from.transform.localPosition;
			to.transform.localScale = from.transform.localScale;
			to.transform.rotation = from.transform.rotation;
			map[from] = to;
			map[from.transform] = to.transform;
			foreach (Component component in from.components)
			{
				if (component is Transform)
					continue;
				Component copy = (Component)Activator.CreateInstance(component.GetType());
				copy.gameObject = to;
				to.components.Add(copy);
				components.Add(copy);
				map[component] = copy;
			}
			foreach (Transform child in from.transform.children.ToArray())
				CopyTree(child.gameObject, to.transform, map);
			return to;
		}

		/// <summary>
		/// Every field is copied, private and non-serialized ones too, where Unity's Instantiate
		/// copies only serialized fields. A list or array of values that are not Objects is shared
		/// with the source object rather than copied as Unity would.
		/// </summary>
		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					field.SetValue(to, Remap(field.GetValue(from), map));
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object obj = value as Object;
			if (!ReferenceEquals(obj, null))
				return map.ContainsKey(obj) ? map[obj] : obj;
			Array array = value as Array;
			if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}
	}
}
