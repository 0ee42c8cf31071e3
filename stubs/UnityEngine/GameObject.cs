// Stand-in for UnityEngine.GameObject, Component, Behaviour and Transform: objects with a real
// parent/child hierarchy, their components and their active state. The lifecycle that goes with
// them (Awake, OnEnable, Start, Update, ...) runs in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps each object's components in a list and reads its transform from the first entry, the
	/// Transform the constructor adds. Creating components, changing active state, sending messages
	/// and registering roots are handed to Engine, while the lookups walk the component list and
	/// the child transforms themselves. Component forwards its lookups and messages to the owning
	/// object. Transform keeps parent and child links and works out world position, rotation and
	/// scale from the local values up the parent chain.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeFlag = true;
		// An asset (a prefab loaded from a bundle or Resources) lives outside the scene: it is never
		// active in the hierarchy and only its copies made by Instantiate run.
		internal bool isAsset;
		internal bool persistent;
		internal int fillDepth;
		string objectName;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			objectName = name;
			Transform t = new Transform();
			t.attach(this);
			components.Add(t);
			Engine.registerRoot(this);
		}

		public GameObject(string name, params Type[] types) : this(name)
		{
			foreach (Type type in types)
				AddComponent(type);
		}

		public override string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public string tag { get; set; } = "Untagged";

		public int layer { get; set; }

		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return activeFlag; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (isAsset || destroyed || !activeFlag)
					return false;
				Transform parent = transform.parent;
				return parent == null || parent.gameObject.activeInHierarchy;
			}
		}

		/// <summary>The engine's older name for SetActive/activeInHierarchy.</summary>
		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			if (activeFlag == value || destroyed)
				return;
			bool wasActive = activeInHierarchy;
			activeFlag = value;
			Engine.activeChanged(this, wasActive);
		}

		public void SetActiveRecursively(bool value)
		{
			foreach (Transform child in transform)
				child.gameObject.SetActiveRecursively(value);
			SetActive(value);
		}

		public bool CompareTag(string value)
		{
			return tag == value;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			return Engine.addComponent(this, type);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T && !c.destroyed)
					return (T)(object)c;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (c.GetType().Name == type && !c.destroyed)
					return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (c is T && !c.destroyed)
					list.Add((T)(object)c);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentInChildren<T>(false);
		}

		/// <summary>Depth first, this object first; inactive objects only when asked for.</summary>
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy && !isAsset)
				return default(T);
			T found = GetComponent<T>();
			if (found != null)
				return found;
			foreach (Transform child in transform)
			{
				found = child.gameObject.GetComponentInChildren<T>(includeInactive);
				if (found != null)
					return found;
			}
			return default(T);
		}

		public Component GetComponentInChildren(Type type)
		{
			if (!activeInHierarchy && !isAsset)
				return null;
			Component found = GetComponent(type);
			if (found != null)
				return found;
			foreach (Transform child in transform)
			{
				found = child.gameObject.GetComponentInChildren(type);
				if (found != null)
					return found;
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			collect(list, includeInactive);
			return list.ToArray();
		}

		void collect<T>(List<T> list, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy && !isAsset)
				return;
			list.AddRange(GetComponents<T>());
			foreach (Transform child in transform)
				child.gameObject.collect(list, includeInactive);
		}

		/// <summary>
		/// Checks every object up the chain whatever its active state, whereas Unity by default
		/// returns components only from active objects.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null)
					return found;
			}
			return default(T);
		}

		public void SendMessage(string methodName)
		{
			Engine.sendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			Engine.sendMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Engine.sendMessage(this, methodName, value, true, options);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Engine.sendMessage(this, methodName, null, false, options);
		}

		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			Engine.sendMessage(this, methodName, value, true, options);
			foreach (Transform child in transform)
				child.gameObject.BroadcastMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
		}

		public void BroadcastMessage(string methodName)
		{
			// With no options given this broadcasts with DontRequireReceiver, where Unity's
			// default is RequireReceiver; the children are always sent DontRequireReceiver here,
			// whatever the caller passed.
			BroadcastMessage(methodName, null, SendMessageOptions.DontRequireReceiver);
		}

		// The engine's shortcuts to an object's renderer, collider, animation, sound, camera and
		// particles. The scenes that equipped the objects with them are not written, so an object
		// asked for one it lacks is given one (they keep state and draw nothing).
		public Renderer renderer { get { return equipped<Renderer, MeshRenderer>(); } }
		public Collider collider { get { return equipped<Collider, BoxCollider>(); } }
		public Animation animation { get { return equipped<Animation, Animation>(); } }
		public AudioSource audio { get { return equipped<AudioSource, AudioSource>(); } }
		public Camera camera { get { return equipped<Camera, Camera>(); } }
		public ParticleSystem particleSystem { get { return equipped<ParticleSystem, ParticleSystem>(); } }

		T equipped<T, TMade>() where T : Component where TMade : T
		{
			T found = GetComponent<T>();
			if (found == null && !destroyed)
				found = AddComponent<TMade>();
			return found;
		}

		/// <summary>An active object by name, or by path from a root ("/a/b" or "a/b").</summary>
		public static GameObject Find(string name)
		{
			return Engine.find(name, false);
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in Engine.allObjects())
				if (go.tag == tag && go.activeInHierarchy)
					return go;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindWithTag(tag);
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject
		{
			get { return owner; }
		}

		public Transform transform
		{
			get { return owner == null ? null : owner.transform; }
		}

		public override string name
		{
			get { return owner == null ? null : owner.name; }
			set { if (owner != null) owner.name = value; }
		}

		public string tag
		{
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		public bool CompareTag(string value)
		{
			return owner.tag == value;
		}

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public Component GetComponent(string type) { return owner.GetComponent(type); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return owner.GetComponentInChildren<T>(includeInactive); }
		public Component GetComponentInChildren(Type type) { return owner.GetComponentInChildren(type); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }

		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { owner.SendMessage(methodName, options); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { owner.BroadcastMessage(methodName, value, options); }

		public Renderer renderer { get { return owner.renderer; } }
		public Collider collider { get { return owner.collider; } }
		public Animation animation { get { return owner.animation; } }
		public AudioSource audio { get { return owner.audio; } }
		public Camera camera { get { return owner.camera; } }
		public ParticleSystem particleSystem { get { return owner.particleSystem; } }
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value)
					return;
				enabledFlag = value;
				Engine.enabledChanged(this);
			}
		}
	}

	public sealed class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; } = Vector3.zero;
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		internal void attach(GameObject go)
		{
			owner = go;
		}

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value); }
		}

		public void SetParent(Transform newParent)
		{
			SetParent(newParent, true);
		}

		/// <summary>Keeping the world position recomputes the local values under the new parent.</summary>
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (newParent == parentTransform)
				return;
			Vector3 worldPos = position;
			Quaternion worldRot = rotation;
			Vector3 worldScale = lossyScale;
			bool wasActive = owner.activeInHierarchy;
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			else
				Engine.unregisterRoot(owner);
			parentTransform = newParent;
			if (newParent != null)
				newParent.children.Add(this);
			else
				Engine.registerRoot(owner);
			if (worldPositionStays)
			{
				position = worldPos;
				rotation = worldRot;
				Vector3 ps = newParent == null ? Vector3.one : newParent.lossyScale;
				localScale = new Vector3(div(worldScale.x, ps.x), div(worldScale.y, ps.y), div(worldScale.z, ps.z));
			}
			Engine.activeChanged(owner, wasActive);
		}

		static float div(float a, float b)
		{
			return b == 0 ? a : a / b;
		}

		public Transform root
		{
			get { return parentTransform == null ? this : parentTransform.root; }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public IEnumerator GetEnumerator()
		{
			return new List<Transform>(children).GetEnumerator();
		}

		/// <summary>A child by name, or a path of child names ("a/b"); inactive children too.</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				if (part.Length == 0)
					continue;
				Transform next = null;
				foreach (Transform c in t.children)
				{
					if (c.name == part && !c.gameObject.destroyed)
					{
						next = c;
						break;
					}
				}
				if (next == null)
					return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		public bool IsChildOf(Transform other)
		{
			for (Transform t = this; t != null; t = t.parentTransform)
				if (t == other)
					return true;
			return false;
		}

		public void DetachChildren()
		{
			foreach (Transform c in new List<Transform>(children))
				c.parent = null;
		}

		/// <summary>
		/// Multiplies the local scales axis by axis up the chain and ignores rotation, so under a
		/// rotated, non-uniformly scaled parent this differs from Unity, which derives the lossy
		/// scale from the world matrix.
		/// </summary>
		public Vector3 lossyScale
		{
			get
			{
				Vector3 s = localScale;
				for (Transform t = parentTransform; t != null; t = t.parentTransform)
					s = Vector3.Scale(s, t.localScale);
				return s;
			}
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			return position + rotation * Vector3.Scale(lossyScale, p);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(div(local.x, s.x), div(local.y, s.y), div(local.z, s.z));
		}

		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void Translate(Vector3 translation)
		{
			Translate(translation, Space.Self);
		}

		public void Translate(Vector3 translation, Space relativeTo)
		{
			if (relativeTo == Space.World)
				position = position + translation;
			else
				position = position + rotation * translation;
		}

		public void Translate(float x, float y, float z)
		{
			Translate(new Vector3(x, y, z));
		}

		public void Rotate(Vector3 eulerAngles)
		{
			Rotate(eulerAngles, Space.Self);
		}

		public void Rotate(Vector3 eulerAngles, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulerAngles);
			if (relativeTo == Space.Self)
				localRotation = localRotation * q;
			else
				rotation = q * rotation;
		}

		public void Rotate(float x, float y, float z)
		{
			Rotate(new Vector3(x, y, z));
		}

		public void Rotate(Vector3 axis, float angle)
		{
			localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
		}

		/// <summary>Turns the object about a point of the world, moving it round the point.</summary>
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			if (relativeTo == Space.Self)
				Rotate(axis, angle);
			else
				rotation = Quaternion.AngleAxis(angle, axis) * rotation;
		}
	}

	public enum Space
	{
		World,
		Self
	}
}
