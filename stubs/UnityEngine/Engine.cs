// Stand-in for the Unity player loop, which the host (the start) drives: it builds the scene between
// BeginLoad and EndLoad, then runs Frame. Awake, Start, Update, coroutines, messages, Instantiate and
// end-of-frame destruction work as DESIGN.md describes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static int created;
		internal static bool loading;
		internal static int frameCount;
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		/// <summary>
		/// The active scene's root objects, in creation order.
		/// </summary>
		public static GameObject[] Roots { get { return roots.Where(r => r.inScene).ToArray(); } }

		/// <summary>
		/// Clears the scene and starts building a new one; Awake waits until EndLoad.
		/// </summary>
		public static void BeginLoad()
		{
			foreach (GameObject root in roots.ToArray())
				DestroyNow(root);
			roots.Clear();
			coroutines.Clear();
			pendingDestroy.Clear();
			Resources.prefabs.Clear();
			Application.quitRequested = false;
			loading = true;
		}

		/// <summary>
		/// Awakes the built scene in creation order.
		/// </summary>
		public static void EndLoad()
		{
			loading = false;
			foreach (MonoBehaviour mb in Behaviours().OrderBy(m => m.order))
				if (!mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy)
					Awake(mb);
		}

		internal static void Awake(MonoBehaviour mb)
		{
			mb.awoken = true;
			Call(mb, "Awake", null);
		}

		/// <summary>
		/// Awakes what has just become active in the scene.
		/// </summary>
		internal static void AwakeTree(GameObject go)
		{
			if (loading || !go.inScene || !go.activeInHierarchy)
				return;
			foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>())
				if (!mb.awoken && mb.gameObject.activeInHierarchy)
					Awake(mb);
		}

		/// <summary>
		/// One frame: Start where due, Update, coroutines, then the frame's destructions.
		/// </summary>
		public static void Frame(float deltaTime)
		{
			frameCount++;
			Time.deltaTime = deltaTime;
			Input.BeginFrame();
			List<MonoBehaviour> live = Behaviours();
			foreach (MonoBehaviour mb in live)
				if (!mb.started && Running(mb))
				{
					mb.started = true;
					Call(mb, "Start", null);
				}
			foreach (MonoBehaviour mb in live)
				if (mb.started && Running(mb))
					Call(mb, "Update", null);
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
				{
					coroutines.Remove(c);
					continue;
				}
				if (c.frame == frameCount)
					continue;
				WaitForSeconds wait = c.current as WaitForSeconds;
				if (wait != null && (c.waited += deltaTime) < wait.seconds)
					continue;
				Coroutine other = c.current as Coroutine;
				if (other != null && !other.done)
					continue;
				c.Step();
			}
			foreach (Object obj in pendingDestroy.ToArray())
				DestroyNow(obj);
			pendingDestroy.Clear();
		}

		static bool Running(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		/// <summary>
		/// Sends OnApplicationPause to every MonoBehaviour of the active scene.
		/// </summary>
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour mb in Behaviours())
				Call(mb, "OnApplicationPause", paused);
		}

		/// <summary>
		/// The active MonoBehaviours of the active scene.
		/// </summary>
		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject root in Roots)
				all.AddRange(root.GetComponentsInChildren<MonoBehaviour>());
			return all;
		}

		static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (comp != null && !(comp is Transform))
			{
				comp.destroyed = true;
				comp.gameObject.components.Remove(comp);
			}
			if (go == null || go.destroyed)
				return;
			foreach (Transform child in go.transform.children.ToArray())
				DestroyNow(child.gameObject);
			foreach (Component c in go.components)
				c.destroyed = true;
			go.transform.SetParent(null);
			roots.Remove(go);
			go.destroyed = true;
		}

		/// <summary>
		/// Calls a method of that name on the behaviour, any access level; a one-parameter method gets
		/// value, a parameterless one nothing. An IEnumerator result runs as its coroutine.
		/// Returns whether there was such a method.
		/// </summary>
		internal static bool Call(MonoBehaviour mb, string methodName, object value)
		{
			MethodInfo[] named;
			if (!methods.TryGetValue((mb.GetType(), methodName), out named))
			{
				named = new MethodInfo[0];
				for (Type t = mb.GetType(); t != null && named.Length == 0; t = t.BaseType)
					named = t.GetMethods(Members).Where(m => m.Name == methodName && m.GetParameters().Length <= 1).ToArray();
				methods[(mb.GetType(), methodName)] = named;
			}
			MethodInfo method = named.FirstOrDefault(m => m.GetParameters().Length == (value == null ? 0 : 1)
				&& (value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
				?? named.FirstOrDefault();
			if (method == null)
				return false;
			object[] args = null;
			if (method.GetParameters().Length == 1)
			{
				Type type = method.GetParameters()[0].ParameterType;
				args = new object[] { type.IsInstanceOfType(value) ? value : (type.IsValueType ? Activator.CreateInstance(type) : null) };
			}
			object result;
			try
			{
				result = method.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
			IEnumerator routine = result as IEnumerator;
			if (routine != null)
				mb.StartCoroutine(routine);
			return true;
		}

		/// <summary>
		/// Copies a GameObject with its children and components, then awakes the copy.
		/// </summary>
		internal static GameObject Clone(GameObject original)
		{
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			bool wasLoading = loading;
			loading = true;
			GameObject copy = CopyTree(original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in map.ToArray())
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, map);
			loading = wasLoading;
			AwakeTree(copy);
			return copy;
		}

		static GameObject CopyTree(GameObject original, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(original.name);
			copy.SetActive(original.activeSelf);
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.eulerAngles = original.transform.eulerAngles;
			if (parent != null)
				copy.transform.parent = parent;
			foreach (Component c in original.components)
				if (!(c is Transform))
				{
					Component n = (Component)Activator.CreateInstance(c.GetType(), true);
					copy.Attach(n);
					map[c] = n;
				}
			foreach (Transform child in original.transform.children)
				CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static bool Serialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Members))
					if (Serialized(f))
						f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		/// <summary>
		/// Arrays, lists and [Serializable] class values are copied; references into the copied tree
		/// point at the matching copies.
		/// </summary>
		static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value == null || value is string || value.GetType().IsValueType)
				return value;
			object mapped;
			if (value is Object)
				return map.TryGetValue(value, out mapped) ? mapped : value;
			Array array = value as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					copy.Add(CopyValue(item, map));
				return copy;
			}
			if (value.GetType().IsDefined(typeof(SerializableAttribute), false))
			{
				object copy = Activator.CreateInstance(value.GetType(), true);
				CopyFields(value, copy, map);
				return copy;
			}
			return value;
		}
	}
}
