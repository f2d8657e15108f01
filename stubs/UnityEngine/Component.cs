// Stand-ins for Unity's Component, Behaviour, MonoBehaviour and Transform.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject owner;
		internal readonly int order = ++Engine.created;

		public GameObject gameObject { get { return owner; } }

		public Transform transform { get { return owner.transform; } }

		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		public T GetComponent<T>() where T : class
		{
			return owner.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>() where T : class
		{
			return owner.GetComponentsInChildren<T>();
		}
	}

	public class Behaviour : Component
	{
		[SerializeField]
		bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		/// <summary>
		/// Runs the routine at once up to its first yield; it goes on in later frames.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(this, routine);
			Engine.coroutines.Add(c);
			c.Step();
			return c;
		}

		/// <summary>
		/// Calls the named method: an IEnumerator result runs as a coroutine, a void method simply runs.
		/// </summary>
		public Coroutine StartCoroutine(string methodName)
		{
			Engine.Call(this, methodName, null);
			return null;
		}
	}

	public sealed class Transform : Component, IEnumerable
	{
		Transform parent_;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 eulerAngles;

		internal Transform()
		{
		}

		public Quaternion localRotation
		{
			get { return Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z); }
			set { eulerAngles = value.eulerAngles; }
		}

		public Transform parent
		{
			get { return parent_; }
			set
			{
				SetParent(value);
				Engine.AwakeTree(gameObject);
			}
		}

		internal void SetParent(Transform value)
		{
			if (!ReferenceEquals(parent_, null))
				parent_.children.Remove(this);
			else
				Engine.roots.Remove(gameObject);
			parent_ = value;
			if (!ReferenceEquals(value, null))
				value.children.Add(this);
			else
				Engine.roots.Add(gameObject);
		}

		/// <summary>
		/// A child by name, inactive ones too; "a/b" goes down the path.
		/// </summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.children.Find(c => c.name == part);
				if (t == null)
					return null;
			}
			return t;
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}
	}
}
