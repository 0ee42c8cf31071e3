// Stand-in for UnityEngine.Object: the base of every engine object. A destroyed object compares
// equal to null, as in the engine.
namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public HideFlags hideFlags { get; set; }

		public int GetInstanceID()
		{
			// The id here is the runtime hash of the reference, which two live objects may share,
			// unlike Unity, whose instance ids are unique.
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		public static Object Instantiate(Object original)
		{
			return Engine.instantiate(original);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Engine.instantiate(original);
			Transform t = copy is GameObject ? ((GameObject)copy).transform : copy is Component ? ((Component)copy).transform : null;
			if (t != null)
			{
				t.position = position;
				t.rotation = rotation;
			}
			return copy;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Engine.instantiate(original);
		}

		/// <summary>Destroyed at the end of the frame (or after t seconds).</summary>
		public static void Destroy(Object obj)
		{
			Engine.destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			Engine.destroy(obj, t);
		}

		public static void DestroyObject(Object obj)
		{
			Engine.destroy(obj, 0f);
		}

		public static void DestroyObject(Object obj, float t)
		{
			Engine.destroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			Engine.destroyNow(obj);
		}

		/// <summary>
		/// allowDestroyingAssets is ignored here, whereas Unity refuses to destroy an asset unless
		/// it is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			Engine.destroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			Engine.dontDestroyOnLoad(target);
		}

		public static Object FindObjectOfType(System.Type type)
		{
			return Engine.findObjectOfType(type);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)Engine.findObjectOfType(typeof(T));
		}

		public static Object[] FindObjectsOfType(System.Type type)
		{
			return Engine.findObjectsOfType(type);
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return System.Array.ConvertAll(Engine.findObjectsOfType(typeof(T)), o => (T)o);
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		public override bool Equals(object other)
		{
			return this == (other as Object);
		}

		public override int GetHashCode()
		{
			return GetInstanceID();
		}

		public static implicit operator bool(Object obj)
		{
			return !ReferenceEquals(obj, null) && !obj.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}
	}

	public enum HideFlags
	{
		None = 0,
		HideInHierarchy = 1,
		HideInInspector = 2,
		DontSave = 4,
		NotEditable = 8,
		HideAndDontSave = 13
	}
}
