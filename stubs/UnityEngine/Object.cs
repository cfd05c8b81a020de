// Stand-in for the Unity engine (UnityEngine): the object model (Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform, RectTransform), the lifecycle messages, coroutines, and
// EngineHost, the host's part that plays Unity's role (frame step, pause message, reset).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool isDestroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// Unity's "fake null": a destroyed object compares equal to null.
		static bool Same(Object a, Object b)
		{
			if ((object)a == null) return (object)b == null || b.isDestroyed;
			if ((object)b == null) return a.isDestroyed;
			return ReferenceEquals(a, b);
		}
		public static bool operator ==(Object a, Object b) { return Same(a, b); }
		public static bool operator !=(Object a, Object b) { return !Same(a, b); }
		public static implicit operator bool(Object o) { return !Same(o, null); }
		public override bool Equals(object other) { return (other == null || other is Object) && Same(this, other as Object); }
		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

		internal virtual void Kill() { isDestroyed = true; }

		/// <summary>Immediate here: a GameObject goes with its subtree, a Component leaves its GameObject.</summary>
		public static void Destroy(Object obj)
		{
			// No OnDisable or OnDestroy is sent here. Unity sends both to the scripts it destroys.
			if (obj is GameObject go) go.DestroyTree();
			else if (obj is Component c) { c.attachedTo.components.Remove(c); c.Kill(); }
			else if ((object)obj != null) obj.Kill();
		}

		public static T Instantiate<T>(T original) where T : Object { return Instantiate(original, null); }

		/// <summary>
		/// A Material is copied. A GameObject (or a Component's GameObject) is cloned with its tree under
		/// parent; references into the cloned tree are remapped to the clones. The clone is built
		/// inactive and then given the original's active flag, so Awake sees the copied fields.
		/// </summary>
		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			if (original is Material mat) return (T)(Object)new Material(mat) { name = mat.name + "(Clone)" };
			GameObject src = original as GameObject ?? (original as Component).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = CloneTree(src, map);
			foreach (KeyValuePair<object, object> pair in map)
				if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
			root.name = src.name + "(Clone)";
			root.transform.SetParent(parent, false);
			if (parent == null) root.transform.localPosition = src.transform.position;
			root.SetActive(src.activeSelf);
			return (T)map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name) { active = false };
			map[src] = go;
			foreach (Component c in src.components)
			{
				if (!(c is Transform)) map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
				else if (c.GetType() == go.transform.GetType()) map[c] = go.transform;
				else map[c] = go.ReplaceTransform((Transform)Activator.CreateInstance(c.GetType(), true));
			}
			foreach (Transform child in src.transform.children)
			{
				GameObject clone = CloneTree(child.gameObject, map);
				clone.transform.SetParent(go.transform, false);
				clone.active = child.gameObject.active;
			}
			return go;
		}

		// Public, serialized instance fields, as Unity's serializer copies them.
		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			// Only public fields are copied here. Unity's serializer also copies private fields
			// marked SerializeField.
			for (Type t = from.GetType(); t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		// Objects in the cloned tree map to their clones; lists, arrays and the game's [Serializable]
		// classes are copied, as Unity's serializer does.
		static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out object clone) ? clone : o;
			if (value is Array array)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			Type t = value?.GetType();
			if (value is IList list && t.IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			if (t != null && t.IsClass && t.Assembly == typeof(Object).Assembly && t.IsDefined(typeof(SerializableAttribute), false))
			{
				bool hasDefault = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
				object copy = hasDefault ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
				CopyFields(value, copy, map);
				return copy;
			}
			return value;
		}
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> live = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		readonly bool inScene;

		public GameObject(string name) : this(name, true) { }

		// inScene false: an asset (Resources), never found nor sent messages.
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			this.inScene = inScene;
			if (inScene) live.Add(this);
			Attach(new Transform());
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && inScene && !isDestroyed && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			HierarchyChanged(was);
		}

		internal void HierarchyChanged(bool wasActive)
		{
			bool now = activeInHierarchy;
			if (!wasActive && now) Activate(this);
			else if (wasActive && !now) Deactivate(this);
		}

		// Parent first; per object, each behaviour's Awake (once) then OnEnable.
		static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!go.activeInHierarchy) return;
				if (c is MonoBehaviour mb && !mb.isDestroyed) mb.Activated();
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
		}

		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components)
				if (c is MonoBehaviour mb) mb.Deactivated();
			foreach (Transform child in go.transform.children) Deactivate(child.gameObject);
		}

		internal T Attach<T>(T c) where T : Component
		{
			c.attachedTo = this;
			components.Add(c);
			return c;
		}

		// A RectTransform takes the Transform's place, with its parent, children and local state.
		internal Transform ReplaceTransform(Transform t)
		{
			Transform old = transform;
			t.attachedTo = this;
			t.parentT = old.parentT;
			t.children.AddRange(old.children);
			foreach (Transform child in t.children) child.parentT = t;
			if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = t;
			t.localPosition = old.localPosition;
			t.localRotation = old.localRotation;
			t.localScale = old.localScale;
			components[0] = t;
			old.Kill();
			return t;
		}

		public T AddComponent<T>() where T : Component
		{
			if (typeof(Transform).IsAssignableFrom(typeof(T)))
				return transform is T existing ? existing : (T)(Component)ReplaceTransform((Transform)(Component)Activator.CreateInstance<T>());
			T c = Attach(Activator.CreateInstance<T>());
			if (c is MonoBehaviour mb && activeInHierarchy) mb.Activated();
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T found) return found;
			return default(T);
		}

		/// <summary>This object's and its active descendants' components of type T.</summary>
		public T[] GetComponentsInChildren<T>()
		{
			var found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> found)
		{
			found.AddRange(go.components.OfType<T>());
			foreach (Transform child in go.transform.children)
				if (child.gameObject.active) Collect(child.gameObject, found);
		}

		public static GameObject Find(string name)
		{
			return live.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		}

		internal void DestroyTree()
		{
			foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyTree();
			foreach (Component c in components) c.Kill();
			Kill();
			live.Remove(this);
			transform.parentT?.children.Remove(transform);
		}
	}

	public class Component : Object
	{
		internal GameObject attachedTo;

		public GameObject gameObject { get { return attachedTo; } }
		public Transform transform { get { return attachedTo.transform; } }
		public override string name { get { return attachedTo.name; } set { attachedTo.name = value; } }
		public T GetComponent<T>() { return attachedTo.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() { return attachedTo.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field: changing it sends neither OnEnable nor OnDisable. In Unity, setting the
		/// property to false sends OnDisable and setting it to true sends OnEnable.
		/// </summary>
		public bool enabled = true;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		internal bool done;
		int resumeFrame;
		double resumeTime;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

		// The microsecond of slack keeps float step sizes (e.g. 5 × 0.01f) from missing a wait's end.
		internal bool Ready { get { return EngineHost.frame >= resumeFrame && Time.now >= resumeTime - 1e-6; } }

		// Runs to the next yield: null waits a frame, WaitForSeconds until Time.time reaches its end.
		internal void Advance()
		{
			if (!routine.MoveNext()) { done = true; return; }
			resumeFrame = EngineHost.frame + 1;
			// Any other yielded value, a yielded Coroutine included, waits only one frame here.
			// Unity waits until a yielded Coroutine has finished.
			resumeTime = Time.now + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
		}
	}

	public class MonoBehaviour : Behaviour
	{
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		internal bool wasAwoken, wasStarted, enableSent;

		internal bool IsRunning { get { return !isDestroyed && enabled && attachedTo.activeInHierarchy; } }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!attachedTo.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine(this, routine);
			c.Advance();
			if (!c.done) EngineHost.coroutines.Add(c);
			return c;
		}

		internal void Activated()
		{
			if (!wasAwoken) { wasAwoken = true; Send("Awake"); }
			if (enabled && !enableSent && !isDestroyed && attachedTo.activeInHierarchy) { enableSent = true; Send("OnEnable"); }
		}

		internal void Deactivated()
		{
			// No OnDisable is sent here, unlike Unity, which calls it on an enabled script when
			// its object is deactivated. Only the flag is cleared, so that the next activation
			// sends OnEnable again, and the coroutines stop.
			enableSent = false;
			EngineHost.StopCoroutines(this);
		}

		internal override void Kill()
		{
			base.Kill();
			EngineHost.StopCoroutines(this);
		}

		/// <summary>Calls the message method of that name at any access level, if the script has one.</summary>
		internal void Send(string message, params object[] args)
		{
			Type type = GetType();
			if (!messages.TryGetValue((type, message), out MethodInfo method))
			{
				Type[] signature = args.Length == 0 ? Type.EmptyTypes : new[] { typeof(bool) };
				for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, signature, null);
				messages[(type, message)] = method;
			}
			method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentT; } set { SetParent(value); } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.parentT != null) t = t.parentT;
				return t;
			}
		}

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 world = position;
			bool wasActive = attachedTo.activeInHierarchy;
			parentT?.children.Remove(this);
			parentT = p;
			p?.children.Add(this);
			if (worldPositionStays) position = world;
			attachedTo.HierarchyChanged(wasActive);
		}

		/// <summary>World position: the parents' positions plus localPosition (translation only).</summary>
		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.position + localPosition; }
			set { localPosition = parentT == null ? value : value - parentT.position; }
		}

		public Vector3 localEulerAngles
		{
			set { localRotation = Quaternion.Euler(value); }
		}

		/// <summary>Turns forward (0,0,1) toward the point.</summary>
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			float yaw = Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg;
			float pitch = -Mathf.Atan2(d.y, Mathf.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg;
			// The result is stored as localRotation and ignores any parent's rotation. Unity's
			// LookAt sets the world rotation.
			localRotation = Quaternion.Euler(pitch, yaw, 0);
		}
	}

	/// <summary>A Transform with anchors and a size; its pivot is fixed at the centre (0.5, 0.5).</summary>
	public sealed class RectTransform : Transform
	{
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta;

		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public Vector2 offsetMin
		{
			get { return anchoredPosition - sizeDelta * 0.5f; }
			set
			{
				Vector2 max = offsetMax;
				sizeDelta = max - value;
				anchoredPosition = (value + max) * 0.5f;
			}
		}

		public Vector2 offsetMax
		{
			get { return anchoredPosition + sizeDelta * 0.5f; }
			set
			{
				Vector2 min = offsetMin;
				sizeDelta = value - min;
				anchoredPosition = (min + value) * 0.5f;
			}
		}

		/// <summary>Centred on the pivot; size = sizeDelta + anchor span × the parent rect's size.</summary>
		public Rect rect
		{
			get
			{
				Vector2 size = sizeDelta;
				if (parentT is RectTransform p)
				{
					Rect pr = p.rect;
					size.x += (anchorMax.x - anchorMin.x) * pr.width;
					size.y += (anchorMax.y - anchorMin.y) * pr.height;
				}
				return new Rect(-size.x / 2, -size.y / 2, size.x, size.y);
			}
		}
	}

	/// <summary>The host's part (not Unity API): steps frames, sends the pause message, resets between tests.</summary>
	public static class EngineHost
	{
		internal static int frame;
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();

		static List<MonoBehaviour> Behaviours()
		{
			return GameObject.live.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
		}

		/// <summary>One frame: Start for the not yet started, then Update, coroutines, LateUpdate.</summary>
		public static void Step(float deltaTime = 1f / 60f)
		{
			frame++;
			Time.now += deltaTime;
			Time.deltaTime = deltaTime;
			foreach (MonoBehaviour b in Behaviours())
				if (!b.wasStarted && b.IsRunning) { b.wasStarted = true; b.Send("Start"); }
			foreach (MonoBehaviour b in Behaviours())
				if (b.wasStarted && b.IsRunning) b.Send("Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && c.Ready) c.Advance();
			coroutines.RemoveAll(c => c.done);
			foreach (MonoBehaviour b in Behaviours())
				if (b.wasStarted && b.IsRunning) b.Send("LateUpdate");
		}

		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b.IsRunning) b.Send("OnApplicationPause", paused);
		}

		/// <summary>Destroys every live GameObject, stops coroutines, zeroes the clock, empties the stores.</summary>
		public static void Reset()
		{
			foreach (GameObject go in GameObject.live.ToArray())
				if (!go.isDestroyed) go.DestroyTree();
			coroutines.Clear();
			frame = 0;
			Time.now = 0;
			Time.deltaTime = 0;
			PlayerPrefs.DeleteAll();
			RemoteSettings.Clear();
			Resources.loaded.Clear();
			Screen.Reset();
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines)
				if (ReferenceEquals(c.owner, owner)) c.done = true;
		}
	}
}
