// Stand-in for Unity's GameObject: components, activity, Find and SendMessage.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab;
		bool active = true;
		readonly Transform transform_;

		public GameObject(string name)
		{
			this.name = name;
			transform_ = new Transform();
			Attach(transform_);
			Engine.roots.Add(this);
		}

		public Transform transform { get { return transform_; } }

		internal bool inScene
		{
			get { return transform_.parent == null ? !prefab : transform_.parent.gameObject.inScene; }
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && (transform_.parent == null || transform_.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Turning an object on only awakes behaviours that have not yet awoken. Unity also sends
		/// OnEnable here, and OnDisable on turning off; this stub sends neither.
		/// </summary>
		public void SetActive(bool value)
		{
			if (active == value)
				return;
			active = value;
			if (value)
				Engine.AwakeTree(this);
		}

		internal void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component
		{
			T c = (T)System.Activator.CreateInstance(typeof(T), true);
			Attach(c);
			Engine.AwakeTree(this);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (c is T)
					return c as T;
			return null;
		}

		/// <summary>
		/// This object and its children, active ones only.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> list = new List<T>();
			Collect(this, list);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> list) where T : class
		{
			if (!go.activeInHierarchy)
				return;
			foreach (Component c in go.components)
				if (c is T)
					list.Add(c as T);
			foreach (Transform child in go.transform_.children.ToArray())
				Collect(child.gameObject, list);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		/// <summary>
		/// Calls the method on every MonoBehaviour of this object, enabled or not.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && Engine.Call(mb, methodName, value))
					received = true;
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// Active scene objects only; "a/b" finds b among the children of an object named a.
		/// </summary>
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			foreach (GameObject root in Engine.roots.ToArray())
			{
				Transform found = Search(root.transform, path);
				if (found != null)
					return found.gameObject;
			}
			return null;
		}

		static Transform Search(Transform t, string[] path)
		{
			if (!t.gameObject.activeSelf || !t.gameObject.inScene)
				return null;
			if (t.name == path[0])
			{
				Transform found = t;
				for (int i = 1; i < path.Length && found != null; i++)
				{
					found = found.Find(path[i]);
					if (found != null && !found.gameObject.activeSelf)
						found = null;
				}
				if (found != null)
					return found;
			}
			foreach (Transform child in t.children.ToArray())
			{
				Transform found = Search(child, path);
				if (found != null)
					return found;
			}
			return null;
		}
	}
}
