// Stand-in for Unity's UnityEngine.Object: names, Instantiate, deferred Destroy and the "fake null"
// of destroyed objects. Not Unity's code; it does what the game's scripts rely on.
namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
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

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// A GameObject is copied with its children and components; any other asset is copied as it is.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject go = original as GameObject;
			if (go != null)
				return Engine.Clone(go);
			Object copy = (Object)original.MemberwiseClone();
			copy.name = original.name + "(Clone)";
			return copy;
		}

		/// <summary>
		/// Takes effect at the end of the frame; null is accepted.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj)
				Engine.pendingDestroy.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
		}
	}
}
