// Stand-in for the engine itself: the loop that the host program (the player) drives, with the scene and
// asset-bundle tables, the object registry, messages, copies, destruction, frames and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		public static readonly Dictionary<string, Func<Object>> bundles = new Dictionary<string, Func<Object>>();
		public static Action<string> print = Console.WriteLine;
		public static float step = 0.02f;
		public static string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water" };

		public static readonly List<Control> drawn = new List<Control>();
		public static Action<List<Control>> shown;

		public sealed class Control
		{
			public string kind, text;
			public Rect rect, screen;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly List<KeyValuePair<Object, float>> timed = new List<KeyValuePair<Object, float>>();
		static readonly List<KeyValuePair<string, AsyncOperation>> loads = new List<KeyValuePair<string, AsyncOperation>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static List<Component> pending;
		static int assetDepth;

		const int Frame = 1, Seconds = 2, EndOfFrame = 3, Fixed = 4, Waiting = 5, Poll = 6;

		public static void AddScene(string name, Action build)
		{
			scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		public static T Asset<T>(Func<T> build)
		{
			assetDepth++;
			try
			{
				return build();
			}
			finally
			{
				assetDepth--;
			}
		}

		public static void Reset()
		{
			DestroyTrees(objects.FindAll(go => go.m_transform.parent == null));
			objects.Clear();
			behaviours.Clear();
			routines.Clear();
			doomed.Clear();
			timed.Clear();
			loads.Clear();
			scenes.Clear();
			bundles.Clear();
			pending = null;
			Time.Reset();
			Input.Reset();
			Physics.Reset();
			Random.Reset();
			Application.loadedLevel = -1;
			Application.loadedLevelName = "";
		}

		public static void LoadLevel(int index)
		{
			Load(scenes[index].Key, false);
			LoadQueued();
		}

		internal static AsyncOperation QueueLoad(string name, bool additive)
		{
			if (scenes.FindIndex(s => s.Key == name) < 0)
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			AsyncOperation op = new AsyncOperation();
			loads.Add(new KeyValuePair<string, AsyncOperation>((additive ? "+" : "") + name, op));
			return op;
		}

		static void Load(string name, bool additive)
		{
			int index = scenes.FindIndex(s => s.Key == name);
			if (!additive)
			{
				DestroyTrees(objects.FindAll(go => go.m_transform.parent == null && !go.dontDestroy));
				Application.loadedLevel = index;
				Application.loadedLevelName = name;
				Time.timeSinceLevelLoad = 0f;
			}
			Defer(scenes[index].Value);
		}

		public static void Press(KeyCode key)
		{
			Input.Press(key);
		}

		public static void Release(KeyCode key)
		{
			Input.Release(key);
		}

		public static void MoveMouse(float x, float y)
		{
			Input.MoveMouse(x, y);
		}

		public static void TypeText(string text)
		{
			GUI.typed += text;
		}

		public static void Run(int frames)
		{
			for (int i = 0; i < frames; i++)
				Step();
		}

		public static void Step()
		{
			// Each call is one frame, and time moves on by the caller-set step value rather than
			// by measured time as in Unity.
			Time.Advance(step);
			RunStarts();
			if (Time.timeScale > 0f)
			{
				// FixedUpdate runs exactly once per frame here while timeScale is above zero.
				// Unity runs it as many times, zero included, as the elapsed time holds fixed
				// steps.
				Each("FixedUpdate");
				Physics.Step();
				Resume(Fixed);
			}
			Each("Update");
			Animation.Step(Time.deltaTime);
			Resume(Frame);
			// Objects made during the frame start before its LateUpdate, as in the engine.
			RunStarts();
			Each("LateUpdate");
			GUI.Frame(Live().FindAll(b => b.started && Method(b.GetType(), "OnGUI", null) != null));
			Resume(EndOfFrame);
			for (int i = timed.Count - 1; i >= 0; i--)
			{
				if (timed[i].Value <= Time.time)
				{
					doomed.Add(timed[i].Key);
					timed.RemoveAt(i);
				}
			}
			Object[] dead = doomed.ToArray();
			doomed.Clear();
			foreach (Object o in dead)
				DestroyNow(o);
			LoadQueued();
			Input.EndFrame();
		}

		// A level that a loading level's Awake asks for is loaded in the same pass, before the next frame.
		static void LoadQueued()
		{
			while (loads.Count > 0)
			{
				KeyValuePair<string, AsyncOperation>[] due = loads.ToArray();
				loads.Clear();
				foreach (KeyValuePair<string, AsyncOperation> load in due)
				{
					bool additive = load.Key.StartsWith("+");
					Load(additive ? load.Key.Substring(1) : load.Key, additive);
					load.Value.isDone = true;
				}
			}
		}

		static List<MonoBehaviour> Live()
		{
			return behaviours.FindAll(b => !b.destroyed && b.m_enabled && b.m_go.activeInHierarchy);
		}

		static void RunStarts()
		{
			for (int pass = 0; pass < 10; pass++)
			{
				List<MonoBehaviour> fresh = Live().FindAll(b => !b.started && b.awoken);
				if (fresh.Count == 0)
					return;
				foreach (MonoBehaviour b in fresh)
				{
					if (b.started || b.destroyed)
						continue;
					b.started = true;
					Message(b, "Start", null);
				}
			}
		}

		static void Each(string name)
		{
			foreach (MonoBehaviour b in Live())
				if (b.started && !b.destroyed && b.m_enabled && b.m_go.activeInHierarchy)
					Message(b, name, null);
		}

		internal static void Register(GameObject go)
		{
			go.isAsset = assetDepth > 0;
			Transform t = new Transform();
			t.m_go = go;
			go.m_transform = t;
			go.components.Add(t);
			if (!go.isAsset)
				objects.Add(go);
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (go.GetComponent(r.m_Type0) == null)
					AddComponent(go, r.m_Type0);
			return Attach(go, (Component)Activator.CreateInstance(type, true));
		}

		static Component Attach(GameObject go, Component c)
		{
			c.m_go = go;
			go.components.Add(c);
			if (c is MonoBehaviour m && !go.isAsset)
				behaviours.Add(m);
			Wake(c);
			return c;
		}

		static void Wake(Component c)
		{
			if (c.m_go.isAsset)
				return;
			if (pending != null)
			{
				pending.Add(c);
				return;
			}
			if (c.awoken || c.destroyed || !c.m_go.activeInHierarchy)
				return;
			c.awoken = true;
			Message(c, "Awake", null);
			if (c is Behaviour b && b.m_enabled && !c.destroyed && c.m_go.activeInHierarchy)
				Message(c, "OnEnable", null);
		}

		static void Defer(Action build)
		{
			List<Component> saved = pending;
			pending = new List<Component>();
			List<Component> list = pending;
			try
			{
				build();
			}
			finally
			{
				pending = saved;
				foreach (Component c in list)
					Wake(c);
			}
		}

		static List<Component> Tree(GameObject go, List<Component> list)
		{
			list.AddRange(go.components);
			foreach (Transform child in go.m_transform.children.ToArray())
				if (child.gameObject.m_active)
					Tree(child.gameObject, list);
			return list;
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (go.isAsset || go.destroyed || was == now)
				return;
			foreach (Component c in Tree(go, new List<Component>()))
			{
				if (c.destroyed)
					continue;
				if (now && !c.awoken)
					Wake(c);
				else if (c is Behaviour b && b.m_enabled && c.awoken)
					Message(c, now ? "OnEnable" : "OnDisable", null);
				if (!now && c is MonoBehaviour m)
					StopCoroutines(m, null);
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!b.m_go.isAsset && b.awoken && !b.destroyed && b.m_go.activeInHierarchy)
				Message(b, b.m_enabled ? "OnEnable" : "OnDisable", null);
		}

		internal static void Destroy(Object o, float t)
		{
			if ((object)o == null)
				return;
			if (t > 0f)
				timed.Add(new KeyValuePair<Object, float>(o, Time.time + t));
			else
				doomed.Add(o);
		}

		internal static void DestroyNow(Object o)
		{
			if ((object)o == null || o.destroyed)
				return;
			if (o is GameObject go)
				DestroyTrees(new List<GameObject> { go });
			else if (o is Transform)
				Debug.LogError("Destroying the transform component is not allowed.");
			else if (o is Component c)
			{
				if (c is Behaviour b && b.m_enabled && c.awoken && c.m_go.activeInHierarchy)
					Message(c, "OnDisable", null);
				if (c.awoken)
					Message(c, "OnDestroy", null);
				Forget(c);
				c.m_go.components.Remove(c);
			}
			else
				o.destroyed = true;
		}

		// Every object of the trees is disabled, then destroyed, then forgotten: while one runs its OnDisable or
		// OnDestroy, the others are still there to be found.
		static void DestroyTrees(List<GameObject> roots)
		{
			List<Component> all = new List<Component>();
			foreach (GameObject go in roots)
				Collect(go, all);
			foreach (Component c in all)
				if (c is Behaviour b && b.m_enabled && c.awoken && !c.destroyed && c.m_go.activeInHierarchy)
					Message(c, "OnDisable", null);
			foreach (Component c in all)
				if (c.awoken && !c.destroyed)
					Message(c, "OnDestroy", null);
			foreach (Component c in all)
			{
				Forget(c);
				c.m_go.destroyed = true;
				objects.Remove(c.m_go);
			}
			foreach (GameObject go in roots)
				go.m_transform.SetParentRaw(null);
		}

		static void Collect(GameObject go, List<Component> all)
		{
			all.AddRange(go.components);
			foreach (Transform child in go.m_transform.children.ToArray())
				Collect(child.gameObject, all);
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour m)
			{
				behaviours.Remove(m);
				StopCoroutines(m, null);
			}
		}

		internal static Object Instantiate(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? (original as Component)?.m_go;
			if (source == null)
			{
				Object o = original.CloneObject();
				o.m_name = original.m_name + "(Clone)";
				return o;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = null;
			Defer(() =>
			{
				copy = CloneTree(source, null, map);
				foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
					if (pair.Key is Component c && !(c is Transform))
						CopyFields(c, pair.Value, c.GetType(), map, 0, true);
				copy.m_name = source.m_name + "(Clone)";
				if (place)
				{
					copy.m_transform.localPosition = position;
					copy.m_transform.localRotation = rotation;
				}
			});
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.m_name);
			go.tag = source.tag;
			go.layer = source.layer;
			go.m_active = source.m_active;
			map[source] = go;
			map[source.m_transform] = go.m_transform;
			Transform t = go.m_transform;
			t.SetParentRaw(parent);
			t.localPosition = source.m_transform.localPosition;
			t.localRotation = source.m_transform.localRotation;
			t.localScale = source.m_transform.localScale;
			foreach (Component c in source.components.ToArray())
				if (!(c is Transform) && !c.destroyed)
					map[c] = Attach(go, (Component)Activator.CreateInstance(c.GetType(), true));
			foreach (Transform child in source.m_transform.children.ToArray())
				CloneTree(child.gameObject, t, map);
			return go;
		}

		static readonly object Skip = new object();

		static void CopyFields(object from, object to, Type type, Dictionary<object, object> map, int depth, bool engine)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				bool own = engine && t.Assembly == typeof(Host).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || !(own || f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
						continue;
					object v = CloneValue(f.GetValue(from), f.FieldType, map, depth);
					if (v != Skip)
						f.SetValue(to, v);
				}
			}
		}

		static object CloneValue(object v, Type type, Dictionary<object, object> map, int depth)
		{
			if (typeof(Object).IsAssignableFrom(type))
				return v != null && map.TryGetValue(v, out object mapped) ? mapped : v;
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || (type.IsValueType && type.Assembly == typeof(Host).Assembly))
				return v;
			// A null array is skipped, so the clone keeps what its own initializer set, and any
			// other null reference is copied as null. Unity's serializer instead creates a new
			// instance for a null field of a [Serializable] class.
			if (v == null)
				return type.IsArray || type.IsValueType ? Skip : null;
			if (type.IsArray)
			{
				Array a = (Array)v, copy = Array.CreateInstance(type.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e = CloneValue(a.GetValue(i), type.GetElementType(), map, depth);
					if (e == Skip)
						return Skip;
					copy.SetValue(e, i);
				}
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type item = type.GetGenericArguments()[0];
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object e in (IList)v)
				{
					object c = CloneValue(e, item, map, depth);
					if (c == Skip)
						return Skip;
					copy.Add(c);
				}
				return copy;
			}
			// Nested [Serializable] objects are copied only while depth is below 8. Deeper ones
			// come back as Skip, and the clone keeps its own value; Unity's serializer goes up to
			// 10 levels.
			if (depth < 8 && type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(type))
			{
				object copy = type.IsValueType ? v : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
				ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				if (!type.IsValueType && ctor != null)
					copy = ctor.Invoke(null);
				CopyFields(v, copy, type, map, depth + 1, false);
				return copy;
			}
			return Skip;
		}

		internal static MethodInfo Method(Type type, string name, object arg)
		{
			string key = type.FullName + "." + name + "/" + (arg == null ? "" : arg.GetType().FullName);
			if (methods.TryGetValue(key, out MethodInfo found))
				return found;
			MethodInfo none = null, one = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition)
						continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0 && none == null)
						none = m;
					else if (ps.Length == 1 && one == null && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg)))
						one = m;
				}
			}
			found = arg == null ? none ?? one : one ?? none;
			methods[key] = found;
			return found;
		}

		internal static object Call(Component target, string name, object arg, bool required)
		{
			MethodInfo m = Method(target.GetType(), name, arg);
			if (m == null)
			{
				if (required)
					Debug.LogError("Coroutine '" + name + "' couldn't be started!");
				return null;
			}
			try
			{
				return m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		internal static bool Message(Component target, string name, object arg)
		{
			if (Method(target.GetType(), name, arg) == null)
				return false;
			object result = Call(target, name, arg, false);
			if (result is IEnumerator routine && target is MonoBehaviour m)
				StartCoroutine(m, routine, null);
			return true;
		}

		internal static void SendMessage(GameObject go, string name, object value, SendMessageOptions options, int direction)
		{
			List<GameObject> targets = new List<GameObject>();
			if (direction < 0)
			{
				foreach (Component c in Tree(go, new List<Component>()))
					if (c is Transform)
						targets.Add(c.m_go);
			}
			else
				for (Transform t = go.m_transform; t != null; t = direction > 0 ? t.parent : null)
					targets.Add(t.gameObject);
			bool received = false;
			foreach (GameObject target in targets)
				if (target.activeInHierarchy || direction == 0)
					foreach (Component c in target.components.ToArray())
						if (c is MonoBehaviour && !c.destroyed)
							received |= Message(c, name, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (owner.destroyed || !owner.m_go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = name };
			routines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			while (!c.done)
			{
				bool more;
				try
				{
					more = c.routine.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					more = false;
				}
				if (c.done)
					return;
				if (!more)
				{
					c.done = true;
					routines.Remove(c);
					foreach (Coroutine w in c.waiters.ToArray())
						if (!w.done && w.kind == Waiting)
							Advance(w);
					return;
				}
				object y = c.routine.Current;
				c.poll = null;
				if (y is IEnumerator nested)
					y = StartCoroutine(c.owner, nested, null);
				if (y is Coroutine sub)
				{
					if (sub.done)
						continue;
					c.kind = Waiting;
					sub.waiters.Add(c);
				}
				else if (y is WaitForSeconds w)
				{
					c.kind = Seconds;
					c.until = Time.time + w.seconds;
				}
				else if (y is WaitForEndOfFrame)
					c.kind = EndOfFrame;
				else if (y is WaitForFixedUpdate)
					c.kind = Fixed;
				else if (y is AsyncOperation op)
				{
					c.kind = Poll;
					c.poll = () => op.isDone;
				}
				else if (y is WWW www)
				{
					c.kind = Poll;
					c.poll = () => www.isDone;
				}
				else
				{
					c.kind = Frame;
					c.frame = Time.frameCount;
				}
				return;
			}
		}

		static void Resume(int phase)
		{
			foreach (Coroutine c in routines.ToArray())
			{
				if (c.done)
					continue;
				bool due = phase == Frame
					? (c.kind == Frame && c.frame < Time.frameCount) || (c.kind == Seconds && Time.time >= c.until) || (c.kind == Poll && c.poll())
					: c.kind == phase;
				if (due)
					Advance(c);
			}
		}

		internal static void StopCoroutine(Coroutine c)
		{
			c.done = true;
			routines.Remove(c);
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine c in routines.ToArray())
			{
				if (c.owner == (object)owner && (name == null || c.methodName == name))
					StopCoroutine(c);
			}
		}
	}
}
