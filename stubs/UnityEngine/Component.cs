// Stand-in for the Unity engine's Component, Behaviour, MonoBehaviour and Transform.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken;
		internal bool started;

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public string tag
		{
			get { return gameObject.tag; }
		}

		public Collider2D collider2D
		{
			get { return GetComponent<Collider2D>(); }
		}

		public Camera camera
		{
			get { return GetComponent<Camera>(); }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
		{
			return gameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			gameObject.SendMessage(methodName, value, options);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time)
		{
			Engine.AddInvoke(this, methodName, time);
		}

		public void StartCoroutine(string methodName)
		{
			StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.AddRoutine(this, routine);
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion rotation { get; set; }

		public Transform parent
		{
			get { return parentTransform; }
			// Reparenting keeps localPosition, so the world position moves with the new parent,
			// unlike Unity, which keeps the world position.
			set
			{
				if (!ReferenceEquals(parentTransform, null))
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (!ReferenceEquals(value, null))
					value.children.Add(this);
			}
		}

		/// <summary>The parent's position plus localPosition.</summary>
		public Vector3 position
		{
			// Parent rotation and scale are ignored, unlike Unity: under a parent scaled by 2, a
			// localPosition of (1,0,0) lies 1 unit away, not 2.
			get { return ReferenceEquals(parent, null) ? localPosition : parent.position + localPosition; }
			set { localPosition = ReferenceEquals(parent, null) ? value : value - parent.position; }
		}
	}
}
