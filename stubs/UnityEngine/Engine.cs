// Stand-in for the Unity engine (not Unity): the objects, components and calls that the game's code
// uses, with the engine's part done plainly: component life cycle, SendMessage, the transform
// hierarchy, Instantiate, coroutines and frames. Its one addition to Unity's API is EngineHost, through
// which a host (a test or the example program) runs frames and sets the clock, the screen and the pointer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public static class EngineHost
	{
		internal static readonly List<GameObject> sObjects = new List<GameObject>();
		internal static readonly List<Object> sToDestroy = new List<Object>();

		/// <summary>Runs one frame: Start where due, Update, coroutines, then the deferred Destroys.</summary>
		public static void Frame(float deltaTime = 1 / 60f)
		{
			// What the host did between frames belongs to the frame before: its Destroys are done now.
			Object.FlushDestroy();
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += deltaTime;
			foreach (MonoBehaviour mb in LiveBehaviours())
			{
				if (!mb.IsRunning) continue;
				if (!mb.mStarted)
				{
					mb.mStarted = true;
					mb.Call("Start");
				}
				if (mb.IsRunning) mb.Call("Update");
			}
			foreach (MonoBehaviour mb in LiveBehaviours())
				if (mb.IsRunning) mb.StepCoroutines();
			Object.FlushDestroy();
		}

		/// <summary>Runs frames until the condition holds or the number of frames is spent.</summary>
		public static bool RunUntil(Func<bool> done, int maxFrames = 600, float deltaTime = 1 / 60f, int sleepMs = 5)
		{
			for (int i = 0; i < maxFrames && !done(); i++)
			{
				Frame(deltaTime);
				if (sleepMs > 0) System.Threading.Thread.Sleep(sleepMs);
			}
			return done();
		}

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		public static void SetPointer(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0);
		}

		/// <summary>Sends OnApplicationQuit to every component, as the engine does when the program ends.</summary>
		public static void Quit()
		{
			foreach (MonoBehaviour mb in LiveBehaviours()) mb.Call("OnApplicationQuit");
		}

		/// <summary>Empties the scene and restarts the clock (a new scene for the next run).</summary>
		public static void Reset()
		{
			sObjects.Clear();
			sToDestroy.Clear();
			Time.time = Time.realtimeSinceStartup = Time.deltaTime = 0;
			Time.timeScale = 1;
		}

		static List<MonoBehaviour> LiveBehaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in sObjects.ToArray())
				foreach (Component c in go.mComponents)
					if (c is MonoBehaviour mb) list.Add(mb);
			return list;
		}
	}

	/// <summary>
	/// Unlike Unity's Object, this class does not override == or the bool conversion, so after a
	/// Destroy has been flushed the object still compares unequal to null; use activeInHierarchy or
	/// the component's own state to tell it is gone.
	/// </summary>
	public class Object
	{
		public string name;
		internal bool mDestroyed;

		public static void Destroy(Object obj)
		{
			if (obj != null && !EngineHost.sToDestroy.Contains(obj)) EngineHost.sToDestroy.Add(obj);
		}

		/// <summary>
		/// Unity has a public DestroyImmediate; here it is internal, so game code can only call the
		/// deferred Destroy.
		/// </summary>
		internal static void DestroyImmediate(Object obj)
		{
			if (obj is GameObject go) go.DestroyNow();
			else if (obj is Component c) c.gameObject.RemoveComponent(c);
		}

		internal static void FlushDestroy()
		{
			Object[] list = EngineHost.sToDestroy.ToArray();
			EngineHost.sToDestroy.Clear();
			foreach (Object obj in list) DestroyImmediate(obj);
		}

		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject clone = GameObject.Clone(source);
			return original is GameObject ? clone : clone.mComponents[source.mComponents.IndexOf((Component)original)];
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object clone = Instantiate(original);
			Transform t = clone is GameObject go ? go.transform : ((Component)clone).transform;
			t.position = position;
			t.localRotation = rotation;
			return clone;
		}

		public override string ToString() { return name; }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> mComponents = new List<Component>();
		bool mActiveSelf = true;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			EngineHost.sObjects.Add(this);
		}

		public Transform transform { get { return (Transform)mComponents[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return mActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				if (mDestroyed || !mActiveSelf) return false;
				Transform p = transform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (value == mActiveSelf) return;
			bool was = activeInHierarchy;
			mActiveSelf = value;
			bool now = activeInHierarchy;
			if (!was && now) Activate(true);
			else if (was && !now) Activate(false);
		}

		// Awake (first time) and OnEnable, or OnDisable, through the whole subtree that changed state.
		internal void Activate(bool on)
		{
			foreach (Component c in mComponents.ToArray())
				if (c is MonoBehaviour mb) mb.OnActiveChanged(on);
			foreach (Transform child in transform.Children())
				if (child.gameObject.mActiveSelf) child.gameObject.Activate(on);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.mGameObject = this;
			// The name is copied once when the component is added, unlike Unity, where a
			// component's name is always its GameObject's name, so renaming the GameObject later
			// does not rename its components here.
			c.name = name;
			mComponents.Add(c);
			if (c is MonoBehaviour mb && activeInHierarchy) mb.OnActiveChanged(true);
			return c;
		}

		internal void RemoveComponent(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				if (activeInHierarchy) mb.OnActiveChanged(false);
				mb.Call("OnDestroy");
			}
			c.mDestroyed = true;
			mComponents.Remove(c);
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in mComponents)
				if (c is T t) return t;
			return null;
		}

		public void SendMessage(string methodName)
		{
			Send(methodName, false, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			Send(methodName, true, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Send(methodName, true, value, options);
		}

		void Send(string methodName, bool hasValue, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in mComponents.ToArray())
			{
				if (!(c is MonoBehaviour mb)) continue;
				MethodInfo m = MonoBehaviour.FindMethod(mb.GetType(), methodName);
				if (m == null) continue;
				int n = m.GetParameters().Length;
				if (n > 1 || (n == 1 && !hasValue)) continue;
				received = true;
				m.Invoke(mb, n == 1 ? new[] { value } : null);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		internal void DestroyNow()
		{
			if (mDestroyed) return;
			foreach (Transform child in transform.Children()) child.gameObject.DestroyNow();
			bool active = activeInHierarchy;
			foreach (Component c in mComponents.ToArray())
				if (c is MonoBehaviour mb)
				{
					if (active) mb.OnActiveChanged(false);
					mb.Call("OnDestroy");
				}
			transform.parent = null;
			mDestroyed = true;
			foreach (Component c in mComponents) c.mDestroyed = true;
			EngineHost.sObjects.Remove(this);
		}

		// Copies the hierarchy with its components; references that point into the original point at
		// the copy. Public fields (the ones the engine serializes) are copied, others keep their
		// initial values, as in the engine.
		internal static GameObject Clone(GameObject source)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component from && !(from is Transform))
					CopyFields(from, (Component)pair.Value, map);
			if (clone.activeInHierarchy) clone.Activate(true);
			return clone;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.mActiveSelf = source.mActiveSelf;
			map[source] = go;
			map[source.transform] = go.transform;
			Transform t = go.transform, st = source.transform;
			t.mParent = parent;
			if (parent != null) parent.mChildren.Add(t);
			t.localPosition = st.localPosition;
			t.localScale = st.localScale;
			t.localRotation = st.localRotation;
			for (int i = 1; i < source.mComponents.Count; i++)
			{
				Component c = (Component)Activator.CreateInstance(source.mComponents[i].GetType(), true);
				c.mGameObject = go;
				c.name = go.name;
				go.mComponents.Add(c);
				map[source.mComponents[i]] = c;
			}
			foreach (Transform child in st.Children()) CloneTree(child.gameObject, t, map);
			return go;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component) && type != null; type = type.BaseType)
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
						f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object to) ? to : o;
			if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class Component : Object
	{
		internal GameObject mGameObject;
		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public T GetComponent<T>() where T : class { return mGameObject.GetComponent<T>(); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform mParent;
		internal readonly List<Transform> mChildren = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return mParent; }
			set
			{
				// Unlike Unity, where setting parent keeps the world position, this keeps
				// localPosition, so the world position moves with the new parent.
				if (value == mParent) return;
				bool was = gameObject.activeInHierarchy;
				if (mParent != null) mParent.mChildren.Remove(this);
				mParent = value;
				if (value != null) value.mChildren.Add(this);
				bool now = gameObject.activeInHierarchy;
				if (was != now) gameObject.Activate(now);
			}
		}

		public int childCount { get { return mChildren.Count; } }
		public Transform GetChild(int index) { return mChildren[index]; }
		internal Transform[] Children() { return mChildren.ToArray(); }
		public IEnumerator GetEnumerator() { return Children().GetEnumerator(); }

		/// <summary>World position: the local position scaled and moved by each parent in turn.</summary>
		public Vector3 position
		{
			// Rotation is ignored here, unlike Unity, whose world position also turns by each
			// parent's rotation.
			get { return mParent == null ? localPosition : mParent.TransformPoint(localPosition); }
			set { localPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
		}

		public Vector3 lossyScale
		{
			get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); }
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			return position + Vector3.Scale(lossyScale, point);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 s = lossyScale, d = point - position;
			return new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
		}
	}

	public class Behaviour : Component
	{
		bool mEnabled = true;

		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (value == mEnabled) return;
				mEnabled = value;
				if (this is MonoBehaviour mb && gameObject != null && gameObject.activeInHierarchy && mb.mAwoken)
					mb.Call(value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class Coroutine
	{
		internal readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool mAwoken;
		internal bool mStarted;
		readonly List<Coroutine> mCoroutines = new List<Coroutine>();

		internal bool IsRunning { get { return !mDestroyed && enabled && gameObject.activeInHierarchy; } }

		internal void OnActiveChanged(bool on)
		{
			if (on)
			{
				if (!mAwoken)
				{
					mAwoken = true;
					Call("Awake");
				}
				if (enabled && gameObject.activeInHierarchy) Call("OnEnable");
			}
			else if (mAwoken && enabled)
			{
				mCoroutines.Clear();
				Call("OnDisable");
			}
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType)
				foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name) return m;
			return null;
		}

		internal void Call(string name)
		{
			MethodInfo m = FindMethod(GetType(), name);
			if (m == null || m.GetParameters().Length != 0) return;
			object result = m.Invoke(this, null);
			if (result is IEnumerator routine) StartCoroutine(routine);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine();
			co.mStack.Push(routine);
			if (Step(co)) mCoroutines.Add(co);
			return co;
		}

		internal void StepCoroutines()
		{
			foreach (Coroutine co in mCoroutines.ToArray())
				if (!Step(co)) mCoroutines.Remove(co);
		}

		// Runs a coroutine up to its next wait; false once it has ended.
		static bool Step(Coroutine co)
		{
			while (co.mStack.Count > 0)
			{
				IEnumerator top = co.mStack.Peek();
				if (top.Current is WWW www && !www.isDone) return true;
				if (!top.MoveNext())
				{
					co.mStack.Pop();
					continue;
				}
				if (top.Current is IEnumerator inner)
				{
					co.mStack.Push(inner);
					continue;
				}
				return true;
			}
			return false;
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static float realtimeSinceStartup;
		public static float timeScale = 1;
	}

	public static class Screen
	{
		public static int width = 960;
		public static int height = 640;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Random
	{
		static readonly System.Random sRandom = new System.Random();
		public static int Range(int min, int max) { return sRandom.Next(min, max); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	/// <summary>A camera looking straight at the scene: one screen pixel is one world unit.</summary>
	public class Camera : Behaviour
	{
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			// Unity projects the point through the camera's view and projection; here the point
			// comes back unchanged.
			return position;
		}
	}

	public class Texture2D : Object { }

	public class AudioClip : Object { }

	/// <summary>Plays a clip: there is no sound device, so playing only records the clip last played.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void PlayOneShot(AudioClip one)
		{
			// Unity's PlayOneShot leaves the clip property untouched; this stub overwrites clip
			// with the clip played.
			clip = one;
		}
	}
}
