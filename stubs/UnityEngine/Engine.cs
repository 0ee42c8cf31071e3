// Stand-in for the Unity engine's player loop, driven from outside (the start and the tests):
// scenes made of root objects, the lifecycle of components (Awake/OnEnable when added or
// activated, Start before the first Update, Update, LateUpdate, OnDisable/OnDestroy),
// coroutines, Invoke, SendMessage, Destroy, Instantiate and the scene loads the game asks for.
// Scenes are not written: where a scene would have set a component's inspector references, the
// stand-in fills the null ones when the scene is built (see fill).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>The fixed time of one frame, in seconds of game time at timeScale 1.</summary>
		public static float frameTime = 1f / 30f;

		/// <summary>The length a null inspector array, or an empty list of objects, gets (the scene's
		/// array sizes); none: empty, as the engine's serializer leaves it.</summary>
		public static Func<FieldInfo, int> arrayLength;

		/// <summary>How many levels of child objects the inspector filling makes below a scene root.</summary>
		public static int fillDepthLimit = 6;

		static List<GameObject> roots = new List<GameObject>();
		static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<Invocation> invocations = new List<Invocation>();
		static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static Dictionary<int, Scene> scenes = new Dictionary<int, Scene>();
		static Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

		static List<Action> posted = new List<Action>();
		static List<Component> building;
		static int pendingScene = -1;
		static AsyncOperation pendingOperation;

		internal static int frameCount;
		internal static float time;
		internal static float realTime;

		public static int loadedLevel { get; private set; } = -1;
		public static string loadedLevelName { get; private set; } = string.Empty;

		class Scene
		{
			public string name;
			public Action build;
			public Action arrange;
		}

		class Invocation
		{
			public MonoBehaviour owner;
			public string methodName;
			public float at;
			public float repeat;
		}

		/// <summary>Forgets every object, scene, coroutine and time: a fresh engine (tests).</summary>
		public static void Reset()
		{
			roots.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invocations.Clear();
			destroyQueue.Clear();
			posted.Clear();
			scenes.Clear();
			building = null;
			pendingScene = -1;
			pendingOperation = null;
			frameCount = 0;
			time = 0;
			realTime = 0;
			loadedLevel = -1;
			loadedLevelName = string.Empty;
			Time.timeScale = 1f;
			Application.Reset();
		}

		// ---- scenes -------------------------------------------------------------------------

		/// <summary>Names a scene by its build index; build makes its root objects, and arrange (if
		/// any) sets what the scene holds once the inspector references are filled, before Awake
		/// (e.g. which objects the scene saved inactive).</summary>
		public static void AddScene(int index, string name, Action build, Action arrange = null)
		{
			scenes[index] = new Scene { name = name, build = build, arrange = arrange };
		}

		/// <summary>Loads a scene now: every object that is not kept across loads is destroyed,
		/// the scene's roots are made, their inspector references filled, then Awake and OnEnable run.</summary>
		public static void LoadScene(int index)
		{
			Scene scene;
			if (!scenes.TryGetValue(index, out scene))
			{
				Debug.LogError("Level " + index + " couldn't be loaded: it is not in the list of scenes");
				return;
			}
			foreach (GameObject go in roots.ToList())
				if (!go.persistent)
					destroyNow(go);
			loadedLevel = index;
			loadedLevelName = scene.name;
			Build(scene.build, scene.arrange);
		}

		internal static int sceneIndex(string name)
		{
			foreach (KeyValuePair<int, Scene> entry in scenes)
				if (entry.Value.name == name)
					return entry.Key;
			return -1;
		}

		/// <summary>Makes objects as a scene holds them: everything that build creates exists and has
		/// its inspector references filled before the first Awake runs.</summary>
		public static void Build(Action build, Action arrange = null)
		{
			List<Component> outer = building;
			List<Component> created = new List<Component>();
			building = created;
			try
			{
				build();
				for (int i = 0; i < created.Count; i++)
					fill(created[i]);
				if (arrange != null)
				{
					// What the arrangement adds is filled as the rest.
					int filled = created.Count;
					arrange();
					for (int i = filled; i < created.Count; i++)
						fill(created[i]);
				}
			}
			finally
			{
				building = outer;
			}
			foreach (Component c in created)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.destroyed && mb.owner.activeInHierarchy)
					awakeAndEnable(mb);
			}
		}

		internal static void requestLoad(int index, AsyncOperation operation)
		{
			pendingScene = index;
			pendingOperation = operation;
		}

		// ---- frames -------------------------------------------------------------------------

		public static int RunFrames(int count)
		{
			for (int i = 0; i < count; i++)
				Frame();
			return count;
		}

		/// <summary>Runs frames for that many seconds of unscaled time.</summary>
		public static int RunSeconds(float seconds)
		{
			return RunFrames(Math.Max(1, (int)Math.Ceiling(seconds / frameTime - 1e-4)));
		}

		/// <summary>One frame of the player loop.</summary>
		public static void Frame()
		{
			frameCount++;
			realTime += frameTime;
			time += Time.deltaTime;

			List<Action> messages = posted.ToList();
			posted.Clear();
			foreach (Action message in messages)
				message();
			foreach (MonoBehaviour mb in behaviours.ToList())
			{
				if (!mb.started && mb.awoken && isRunning(mb))
				{
					mb.started = true;
					object result = callMethod(mb, "Start", null, false, true);
					if (result is IEnumerator)
						startCoroutine(mb, (IEnumerator)result, "Start");
				}
			}
			runPhase("FixedUpdate");
			runPhase("Update");
			runInvocations();
			runCoroutines(false);
			runPhase("LateUpdate");
			render();
			runCoroutines(true);
			runDestroyQueue();
			if (pendingScene >= 0)
			{
				int index = pendingScene;
				AsyncOperation operation = pendingOperation;
				pendingScene = -1;
				pendingOperation = null;
				LoadScene(index);
				if (operation != null)
					operation.finished = true;
			}
		}

		/// <summary>The application goes to the background (true) or comes back (false): every
		/// running component gets OnApplicationPause with the flag, as the engine sends it.</summary>
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour mb in behaviours.ToList())
				if (mb.awoken && isRunning(mb))
					callMethod(mb, "OnApplicationPause", paused, true, true);
		}

		/// <summary>Runs the action at the start of the next frame (messages from the phone's plug-ins).</summary>
		public static void Post(Action action)
		{
			posted.Add(action);
		}

		static bool isRunning(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.enabledFlag && mb.owner != null && mb.owner.activeInHierarchy;
		}

		static void runPhase(string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToList())
				if (mb.started && isRunning(mb))
					callMethod(mb, message, null, false, true);
		}

		static void render()
		{
			foreach (MonoBehaviour mb in behaviours.ToList())
			{
				if (!mb.started || !isRunning(mb))
					continue;
				callMethod(mb, "OnGUI", null, false, true);
				Camera camera = mb.owner.GetComponent<Camera>();
				if (camera != null && camera.enabled && findMethod(mb.GetType(), "OnRenderImage", 2) != null)
					invokeMessage(mb, findMethod(mb.GetType(), "OnRenderImage", 2), new object[] { camera.source, camera.targetTexture });
			}
		}

		// ---- lifecycle ----------------------------------------------------------------------

		internal static void registerRoot(GameObject go)
		{
			if (!go.isAsset && !roots.Contains(go))
				roots.Add(go);
		}

		internal static void unregisterRoot(GameObject go)
		{
			roots.Remove(go);
		}

		/// <summary>An object outside the scene (a loaded prefab or asset): only its copies run.</summary>
		public static GameObject CreateAsset(string name)
		{
			GameObject go = new GameObject(name);
			go.isAsset = true;
			roots.Remove(go);
			return go;
		}

		internal static Component addComponent(GameObject go, Type type)
		{
			if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
			{
				Debug.LogError("AddComponent: '" + type.Name + "' is not a component that can be added");
				return null;
			}
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type needed in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
					if (needed != null && go.GetComponent(needed) == null)
						addComponent(go, needed);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = go;
			go.components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
				behaviours.Add(mb);
			if (building != null)
				building.Add(c);
			else if (mb != null && go.activeInHierarchy)
				awakeAndEnable(mb);
			return c;
		}

		static void awakeAndEnable(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				callMethod(mb, "Awake", null, false, true);
			}
			if (!mb.destroyed && mb.enabledFlag && !mb.onEnableCalled && mb.owner.activeInHierarchy)
			{
				mb.onEnableCalled = true;
				callMethod(mb, "OnEnable", null, false, true);
			}
		}

		static void disable(MonoBehaviour mb)
		{
			if (!mb.onEnableCalled)
				return;
			mb.onEnableCalled = false;
			callMethod(mb, "OnDisable", null, false, true);
		}

		static IEnumerable<MonoBehaviour> behavioursIn(GameObject go)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			collectBehaviours(go, list);
			return list;
		}

		static void collectBehaviours(GameObject go, List<MonoBehaviour> list)
		{
			foreach (Component c in go.components.ToList())
				if (c is MonoBehaviour)
					list.Add((MonoBehaviour)c);
			foreach (Transform child in go.transform)
				collectBehaviours(child.gameObject, list);
		}

		internal static void activeChanged(GameObject go, bool wasActive)
		{
			bool isActive = go.activeInHierarchy;
			if (isActive == wasActive || building != null)
				return;
			foreach (MonoBehaviour mb in behavioursIn(go))
			{
				if (mb.destroyed)
					continue;
				if (isActive)
				{
					if (mb.owner.activeInHierarchy)
						awakeAndEnable(mb);
				}
				else if (!mb.owner.activeInHierarchy)
				{
					disable(mb);
					stopCoroutines(mb, c => true);
				}
			}
		}

		internal static void enabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || !mb.awoken || mb.destroyed || !mb.owner.activeInHierarchy)
				return;
			if (mb.enabledFlag)
				awakeAndEnable(mb);
			else
				disable(mb);
		}

		// ---- destroy ------------------------------------------------------------------------

		internal static void destroy(Object obj, float delay)
		{
			if (ReferenceEquals(obj, null))
				return;
			destroyQueue.Add(new KeyValuePair<Object, float>(obj, time + delay));
		}

		static void runDestroyQueue()
		{
			foreach (KeyValuePair<Object, float> entry in destroyQueue.ToList())
			{
				if (entry.Value <= time + 1e-6f)
				{
					destroyQueue.Remove(entry);
					destroyNow(entry.Key);
				}
			}
		}

		internal static void destroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (MonoBehaviour mb in behavioursIn(go))
					if (!mb.destroyed)
						disable(mb);
				destroyTree(go);
				if (go.transform.parent != null)
					go.transform.parent.children.Remove(go.transform);
				roots.Remove(go);
				return;
			}
			Component c = obj as Component;
			if (c is Transform)
			{
				destroyNow(c.owner);
				return;
			}
			if (c != null)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null)
				{
					disable(mb);
					finish(mb);
				}
				c.destroyed = true;
				c.owner.components.Remove(c);
				return;
			}
			obj.destroyed = true;
		}

		static void destroyTree(GameObject go)
		{
			foreach (Transform child in go.transform)
				destroyTree(child.gameObject);
			foreach (Component c in go.components.ToList())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null)
					finish(mb);
				c.destroyed = true;
			}
			go.destroyed = true;
		}

		static void finish(MonoBehaviour mb)
		{
			if (mb.awoken)
				callMethod(mb, "OnDestroy", null, false, true);
			mb.destroyed = true;
			stopCoroutines(mb, c => true);
			cancelInvoke(mb, null);
			behaviours.Remove(mb);
		}

		internal static void dontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj is Component ? ((Component)obj).gameObject : null);
			if (go != null)
				go.transform.root.gameObject.persistent = true;
		}

		// ---- messages -----------------------------------------------------------------------

		internal static MethodInfo findMethod(Type type, string name, int argCount)
		{
			string key = type.FullName + "." + name + "/" + argCount;
			MethodInfo found;
			if (methodCache.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length == argCount && !m.IsGenericMethodDefinition)
					{
						found = m;
						break;
					}
				}
			}
			methodCache[key] = found;
			return found;
		}

		/// <summary>Calls a method by name, as the engine calls its messages: with the value when the
		/// method takes one, without it when it takes none. Exceptions are logged, not thrown.</summary>
		internal static object callMethod(MonoBehaviour mb, string name, object value, bool hasValue, bool quiet = false)
		{
			MethodInfo m = hasValue ? findMethod(mb.GetType(), name, 1) : null;
			if (m != null)
				return invokeMessage(mb, m, new[] { value });
			m = findMethod(mb.GetType(), name, 0);
			if (m != null)
				return invokeMessage(mb, m, null);
			if (!quiet)
				Debug.LogError("Trying to call method " + mb.GetType().Name + "." + name + " which does not exist");
			return null;
		}

		static object invokeMessage(object target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				logException(e.InnerException ?? e);
			}
			catch (ArgumentException e)
			{
				logException(e);
			}
			return null;
		}

		/// <summary>As in the engine, an exception in a script is logged and the frame goes on.</summary>
		internal static void logException(Exception e)
		{
			string[] lines = (e.StackTrace ?? string.Empty).Split('\n');
			Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + string.Join("\n", lines.Take(8)));
		}

		internal static void sendMessage(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in go.components.ToList())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed)
					continue;
				MethodInfo m = (hasValue ? findMethod(mb.GetType(), name, 1) : null) ?? findMethod(mb.GetType(), name, 0);
				if (m == null)
					continue;
				received = true;
				invokeMessage(mb, m, m.GetParameters().Length == 1 ? new[] { value } : null);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver on " + go.name);
		}

		// ---- coroutines and invokes ---------------------------------------------------------

		internal static Coroutine startCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine { owner = mb, routine = routine, methodName = methodName };
			if (routine == null)
			{
				c.done = true;
				return c;
			}
			if (mb.owner == null || !mb.owner.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				c.done = true;
				return c;
			}
			c.stack.Push(routine);
			coroutines.Add(c);
			step(c);
			return c;
		}

		static void step(Coroutine c)
		{
			c.lastStepFrame = frameCount;
			c.waitingFor = null;
			while (c.stack.Count > 0)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					logException(e);
					more = false;
					c.stack.Clear();
					break;
				}
				if (c.done)
					return;
				if (!more)
				{
					c.stack.Pop();
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator)
				{
					c.stack.Push((IEnumerator)y);
					continue;
				}
				if (y is WaitForSeconds)
					c.resumeAt = time + ((WaitForSeconds)y).seconds;
				c.waitingFor = y ?? c;
				return;
			}
			c.done = true;
			coroutines.Remove(c);
		}

		static bool ready(Coroutine c, bool endOfFrame)
		{
			object w = c.waitingFor;
			if (w is WaitForEndOfFrame)
				return endOfFrame;
			if (endOfFrame)
				return false;
			if (c.lastStepFrame == frameCount)
				return false;
			if (w is WaitForSeconds)
				return time >= c.resumeAt - 1e-6f;
			if (w is Coroutine && w != c)
				return ((Coroutine)w).done;
			if (w is AsyncOperation)
				return ((AsyncOperation)w).isDone;
			if (w is WWW)
				return ((WWW)w).isDone;
			return true;
		}

		static void runCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.done || !coroutines.Contains(c))
					continue;
				if (c.owner.destroyed || !c.owner.owner.activeInHierarchy)
				{
					c.done = true;
					coroutines.Remove(c);
					continue;
				}
				if (ready(c, endOfFrame))
					step(c);
			}
		}

		internal static void stopCoroutines(MonoBehaviour mb, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.owner == mb && which(c))
				{
					c.done = true;
					coroutines.Remove(c);
				}
			}
		}

		internal static void invoke(MonoBehaviour mb, string methodName, float delay, float repeat)
		{
			invocations.Add(new Invocation { owner = mb, methodName = methodName, at = time + delay, repeat = repeat });
		}

		internal static void cancelInvoke(MonoBehaviour mb, string methodName)
		{
			invocations.RemoveAll(i => i.owner == mb && (methodName == null || i.methodName == methodName));
		}

		internal static bool isInvoking(MonoBehaviour mb, string methodName)
		{
			return invocations.Any(i => i.owner == mb && (methodName == null || i.methodName == methodName));
		}

		static void runInvocations()
		{
			foreach (Invocation i in invocations.ToList())
			{
				if (!invocations.Contains(i) || i.at > time + 1e-6f)
					continue;
				if (i.owner.destroyed)
				{
					invocations.Remove(i);
					continue;
				}
				if (i.repeat > 0)
					i.at += i.repeat;
				else
					invocations.Remove(i);
				callMethod(i.owner, i.methodName, null, false);
			}
		}

		// ---- finding --------------------------------------------------------------------------

		/// <summary>Every object of the scene (and those kept across loads), depth first.</summary>
		public static IEnumerable<GameObject> allObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject root in roots.ToList())
				collectObjects(root, list);
			return list;
		}

		static void collectObjects(GameObject go, List<GameObject> list)
		{
			if (go.destroyed)
				return;
			list.Add(go);
			foreach (Transform child in go.transform)
				collectObjects(child.gameObject, list);
		}

		/// <summary>The path of an object from its root, "root/child/child".</summary>
		public static string PathOf(GameObject go)
		{
			string path = go.name;
			for (Transform t = go.transform.parent; t != null; t = t.parent)
				path = t.name + "/" + path;
			return path;
		}

		/// <summary>An object by name, or by the end of its path ("popup/btnOk"); a leading "/"
		/// anchors the path at a root. Only active objects unless asked.</summary>
		public static GameObject find(string nameOrPath, bool includeInactive)
		{
			return FindAll(nameOrPath, includeInactive).FirstOrDefault();
		}

		public static List<GameObject> FindAll(string nameOrPath, bool includeInactive)
		{
			bool anchored = nameOrPath.StartsWith("/");
			string wanted = nameOrPath.Trim('/');
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in allObjects())
			{
				if (!includeInactive && !go.activeInHierarchy)
					continue;
				if (go.name != wanted && !wanted.EndsWith("/" + go.name))
					continue;
				string path = PathOf(go);
				if (anchored ? path == wanted : (path == wanted || path.EndsWith("/" + wanted)))
					found.Add(go);
			}
			return found;
		}

		public static Object findObjectOfType(Type type)
		{
			foreach (GameObject go in allObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				Component c = go.GetComponent(type);
				if (c != null)
					return c;
			}
			return null;
		}

		public static Object[] findObjectsOfType(Type type)
		{
			List<Object> list = new List<Object>();
			foreach (GameObject go in allObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c) && !c.destroyed)
							list.Add(c);
			return list.ToArray();
		}

		// ---- the inspector's references --------------------------------------------------------

		static bool serialized(FieldInfo f)
		{
			if (f.IsDefined(typeof(HideInInspector), false))
				return false;
			return savedHidden(f);
		}

		/// <summary>A field the engine's serializer saves, shown in the inspector or not (never a
		/// delegate: a copy does not take over its original's handlers).</summary>
		static bool savedHidden(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
				return false;
			if (typeof(Delegate).IsAssignableFrom(f.FieldType))
				return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}

		/// <summary>The fields a scene would have set: public or [SerializeField] fields of a component's
		/// classes (the stand-ins keep their other state in properties and private fields).</summary>
		internal static IEnumerable<FieldInfo> inspectorFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (serialized(f))
						yield return f;
		}

		/// <summary>Fills a component's null inspector references: a component of the scene that
		/// already exists (on this object or one above it, or on a root of the scene) for the game's
		/// own component types, a root object of that name for a GameObject, else a new child object
		/// named after the field; a blank placeholder for art (textures, shaders, materials, sounds).
		/// Strings, lists and arrays start empty, as the engine's serializer leaves them (hidden
		/// strings too: the serializer saves them, the scene cannot set them). A list of objects
		/// gets the elements arrayLength asks for.</summary>
		static void fill(Component c)
		{
			if (!(c is MonoBehaviour) || c.destroyed)
				return;
			for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.FieldType == typeof(string) && f.GetValue(c) == null && savedHidden(f))
						f.SetValue(c, string.Empty);
			foreach (FieldInfo f in inspectorFields(c.GetType()))
			{
				Type type = f.FieldType;
				object value = f.GetValue(c);
				if (type == typeof(string))
				{
					if (value == null)
						f.SetValue(c, string.Empty);
				}
				else if (type.IsArray && type.GetArrayRank() == 1)
				{
					Array array = (Array)value;
					if (array == null)
						f.SetValue(c, array = Array.CreateInstance(type.GetElementType(), arrayLength == null ? 0 : arrayLength(f)));
					if (typeof(Object).IsAssignableFrom(type.GetElementType()))
						for (int i = 0; i < array.Length; i++)
							if (array.GetValue(i) == null)
								array.SetValue(reference(c, f.Name + i, type.GetElementType()), i);
				}
				else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				{
					IList list = (IList)value;
					if (list == null)
						f.SetValue(c, list = (IList)Activator.CreateInstance(type));
					Type element = type.GetGenericArguments()[0];
					if (list.Count == 0 && arrayLength != null && typeof(Object).IsAssignableFrom(element))
						for (int i = arrayLength(f); list.Count < i; )
							list.Add(reference(c, f.Name + list.Count, element));
				}
				else if (value == null && typeof(Object).IsAssignableFrom(type))
				{
					f.SetValue(c, reference(c, f.Name, type));
				}
				else if (value == null && type.IsClass && type.IsSerializable && !type.IsAbstract && !typeof(Delegate).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
				{
					f.SetValue(c, Activator.CreateInstance(type));
				}
			}
		}

		static Object reference(Component holder, string name, Type type)
		{
			GameObject owner = holder.gameObject;
			bool gameType = type.Assembly != typeof(Engine).Assembly;
			if (type == typeof(GameObject))
			{
				Transform child = owner.transform.Find(name);
				if (child != null)
					return child.gameObject;
				GameObject root = roots.FirstOrDefault(r => r.name == name && !r.destroyed);
				if (root != null)
					return root;
				return newChild(owner, name);
			}
			if (typeof(Component).IsAssignableFrom(type))
			{
				if (type.IsAbstract || type.IsInterface || type == typeof(MonoBehaviour) || type == typeof(Behaviour) || type == typeof(Component))
					return null;
				if (gameType)
				{
					// Never the component itself: a field of its own type points elsewhere. Above the
					// holder only a component of the field's own type (a vehicle's FieldObject wing
					// is not the player that rides it).
					for (Transform t = owner.transform; t != null; t = t.parent)
					{
						Component up = t.gameObject.components.FirstOrDefault(x => (t == owner.transform ? type.IsInstanceOfType(x) : x.GetType() == type) && x != holder && !x.destroyed);
						if (up != null)
							return up;
					}
					foreach (GameObject root in roots.ToList())
					{
						Component there = root.components.FirstOrDefault(x => type.IsInstanceOfType(x) && x != holder && !x.destroyed);
						if (there != null)
							return there;
					}
				}
				Transform existing = owner.transform.Find(name);
				GameObject go = existing != null ? existing.gameObject : newChild(owner, name);
				if (go == null)
					return null;
				if (type == typeof(Transform))
					return go.transform;
				return go.GetComponent(type) ?? go.AddComponent(type);
			}
			if (type.IsAbstract || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
				return null;
			Object placeholder = (Object)Activator.CreateInstance(type, true);
			placeholder.name = name;
			return placeholder;
		}

		static GameObject newChild(GameObject owner, string name)
		{
			if (owner.fillDepth >= fillDepthLimit)
				return null;
			GameObject go = new GameObject(name);
			go.fillDepth = owner.fillDepth + 1;
			go.transform.SetParent(owner.transform, false);
			return go;
		}

		// ---- instantiate ------------------------------------------------------------------------

		/// <summary>A copy of an object with its children and components; the copy's serialized
		/// fields are those of the original, with references inside the copied tree pointing at the
		/// copies. The copy is a scene root; its Awake and OnEnable run as it is made active.</summary>
		internal static Object instantiate(Object original)
		{
			GameObject go = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (go == null)
			{
				Object copy = (Object)original.GetType().GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				copy.destroyed = false;
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(new ReferenceComparer());
			List<Component> created = new List<Component>();
			List<Component> outer = building;
			building = created;
			GameObject clone;
			try
			{
				clone = copyTree(go, null, map);
				clone.name = go.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> pair in map.ToList())
					if (pair.Key is Component && !(pair.Key is Transform))
						copyFields((Component)pair.Key, (Component)pair.Value, map);
			}
			finally
			{
				building = outer;
			}
			if (outer != null)
				outer.AddRange(created);
			else
				foreach (Component c in created)
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.destroyed && mb.owner.activeInHierarchy)
						awakeAndEnable(mb);
				}
			if (original is GameObject)
				return clone;
			return map[original];
		}

		static GameObject copyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.activeFlag = source.activeFlag;
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.fillDepth = source.fillDepth;
			map[source] = copy;
			map[source.transform] = copy.transform;
			if (parent != null)
				copy.transform.SetParent(parent, false);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed)
					continue;
				// A component that RequireComponent already added to the copy is taken, not added twice.
				Component cc = copy.components.FirstOrDefault(x => x.GetType() == c.GetType() && !map.ContainsValue(x));
				map[c] = cc ?? addComponent(copy, c.GetType());
			}
			foreach (Transform child in source.transform)
				copyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static void copyFields(Component source, Component copy, Dictionary<Object, Object> map)
		{
			Behaviour b = source as Behaviour;
			if (b != null)
				((Behaviour)copy).enabledFlag = b.enabledFlag;
			foreach (FieldInfo f in copiedFields(source.GetType()))
				f.SetValue(copy, remap(f.GetValue(source), map));
		}

		/// <summary>What a copy takes over: the serialized fields of the game's classes, and all the
		/// state of the stand-ins' own components (a label's text, a sprite's name).</summary>
		static IEnumerable<FieldInfo> copiedFields(Type type)
		{
			foreach (FieldInfo f in inspectorFields(type))
				yield return f;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				if (t.Assembly == typeof(Engine).Assembly)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!typeof(Delegate).IsAssignableFrom(f.FieldType))
							yield return f;
		}

		static object remap(object value, Dictionary<Object, Object> map)
		{
			Object obj = value as Object;
			if (!ReferenceEquals(obj, null))
			{
				Object mapped;
				return map.TryGetValue(obj, out mapped) ? mapped : obj;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(remap(copy.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					copy.Add(remap(item, map));
				return copy;
			}
			return value;
		}

		class ReferenceComparer : IEqualityComparer<Object>
		{
			public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
			public int GetHashCode(Object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
		}
	}

}
