// Stand-in for the Unity engine, written from the game's calls: objects, components and the transform tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		static int nextId = 1;
		internal int id = nextId++;
		internal bool destroyed;
		string objName = "";

		public virtual string name { get { return objName; } set { objName = value; } }
		public int GetInstanceID() { return id; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) {
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name; }

		public static void Destroy(Object o) { Destroy(o, 0); }
		public static void Destroy(Object o, float t) { if (o) Host.ScheduleDestroy(o, t); }

		public static Object Instantiate(Object original) {
			// A null original throws NullReferenceException here, before the overload below can
			// check it, unlike Unity, which throws ArgumentException for a null original.
			var go = original as GameObject ?? ((Component)original).gameObject;
			return Instantiate(original, go.transform.position, go.transform.rotation);
		}

		// A copy of the object with copies of its components and children, awake at once.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			var src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>();
			var copy = Host.CloneTree(src, null, map);
			copy.name = src.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var c in map.Values.OfType<Component>().ToList()) Host.Remap(c, map, 0);
			Host.Refresh(copy);
			return original is GameObject ? copy : (Object)map[original];
		}

		public static Object FindObjectOfType(Type type) {
			return Host.Live().SelectMany(g => g.comps).FirstOrDefault(c => type.IsInstanceOfType(c));
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object {
		internal readonly List<Component> comps = new List<Component>();
		internal bool activeSelf = true, isAsset;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) {
			this.name = name;
			var t = new Transform();
			t.go = this;
			comps.Add(t);
			isAsset = Host.MakingAsset;
			if (!isAsset) Host.objects.Add(this);
		}

		public Transform transform { get { return (Transform)comps[0]; } }
		public bool activeInHierarchy { get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeSelf; } set { SetActive(value); } }

		public void SetActive(bool value) {
			activeSelf = value;
			Host.Refresh(this);
		}

		public void SetActiveRecursively(bool value) {
			SetTree(this, value);
			Host.Refresh(this);
		}
		static void SetTree(GameObject g, bool value) {
			g.activeSelf = value;
			foreach (Transform c in g.transform) SetTree(c.gameObject, value);
		}

		/// <summary>
		/// The name is compared whole here, so a name holding '/' finds only an object named
		/// exactly so, unlike Unity, which walks such a name as a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return Host.Live().FirstOrDefault(g => g.name == name); }
		/// <summary>
		/// A tag that no object carries gives an empty array here, even if the tag was never
		/// defined, unlike Unity, which throws a UnityException for an undefined tag.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.Live().Where(g => g.tag == tag).ToArray(); }

		public Component AddComponent(Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var t in new[] { r.m_Type0, r.m_Type1 })
					if (t != null && GetComponent(t) == null) AddComponent(t);
			var c = (Component)Activator.CreateInstance(type);
			c.go = this;
			Host.ApplySerializationDefaults(c, 0);
			comps.Add(c);
			Host.Refresh(this);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type) { return comps.FirstOrDefault(c => c && type.IsInstanceOfType(c)); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string type) { return comps.FirstOrDefault(c => c && c.GetType().Name == type); }

		public Component[] GetComponentsInChildren(Type type) {
			var list = new List<Component>();
			Collect(this, type, list);
			return list.ToArray();
		}
		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren(typeof(T)).Cast<T>().ToArray(); }
		static void Collect(GameObject g, Type type, List<Component> list) {
			if (!g.activeInHierarchy) return;
			list.AddRange(g.comps.Where(c => c && type.IsInstanceOfType(c)));
			foreach (Transform c in g.transform) Collect(c.gameObject, type, list);
		}

		public void SendMessage(string method) { SendMessage(method, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, SendMessageOptions options) { SendMessage(method, null, options); }
		public void SendMessage(string method, object value) { SendMessage(method, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, object value, SendMessageOptions options) {
			if (!Host.Send(this, method, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		public void BroadcastMessage(string method) { BroadcastMessage(method, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string method, SendMessageOptions options) { BroadcastMessage(method, null, options); }
		public void BroadcastMessage(string method, object value, SendMessageOptions options) {
			if (!Broadcast(this, method, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + method + " has no receiver!");
		}
		static bool Broadcast(GameObject g, string method, object value) {
			if (!g.activeInHierarchy) return false;
			bool found = Host.Send(g, method, value);
			foreach (Transform c in g.transform.Cast<Transform>().ToList()) found |= Broadcast(c.gameObject, method, value);
			return found;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
	}

	public class Component : Object {
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		internal virtual Component CloneFor(GameObject owner) {
			var c = (Component)MemberwiseClone();
			c.go = owner;
			c.id = new Object().id;
			return c;
		}

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public Component[] GetComponentsInChildren(Type type) { return go.GetComponentsInChildren(type); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }
		public void SendMessage(string method) { go.SendMessage(method); }
		public void SendMessage(string method, SendMessageOptions options) { go.SendMessage(method, options); }
		public void SendMessage(string method, object value) { go.SendMessage(method, value); }
		public void BroadcastMessage(string method) { go.BroadcastMessage(method); }
		public void BroadcastMessage(string method, SendMessageOptions options) { go.BroadcastMessage(method, options); }

		public Renderer renderer { get { return go.renderer; } }
		public AudioSource audio { get { return go.audio; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public GUITexture guiTexture { get { return go.guiTexture; } }
		public GUIText guiText { get { return go.guiText; } }
		public Animation animation { get { return go.animation; } }
		public Collider collider { get { return go.collider; } }
	}

	public class Behaviour : Component {
		bool on = true;
		public bool enabled {
			get { return on; }
			set { on = value; Host.Refresh(go); }
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awake, started, live;

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartRoutine(this, routine); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return Host.StartRoutine(this, routine); }
		public void StopAllCoroutines() { Host.routines.RemoveAll(r => r.owner == this); }
		public void Invoke(string method, float time) { Host.invokes.Add(new Host.Invoker { owner = this, method = method, at = Time.time + time, rate = -1 }); }
		public void InvokeRepeating(string method, float time, float rate) { Host.invokes.Add(new Host.Invoker { owner = this, method = method, at = Time.time + time, rate = rate }); }
		public static void print(object message) { Debug.Log(message); }

		internal override Component CloneFor(GameObject owner) {
			var c = (MonoBehaviour)base.CloneFor(owner);
			c.awake = c.started = c.live = false;
			return c;
		}
	}

	public class Transform : Component, IEnumerable {
		Vector3 lp, ls = Vector3.one;
		Quaternion lr = Quaternion.identity;
		internal Transform par;
		internal List<Transform> kids = new List<Transform>();

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 lossyScale { get { return par == null ? ls : Vector3.Scale(par.lossyScale, ls); } }

		public Vector3 position {
			get { return par == null ? lp : par.TransformPoint(lp); }
			set { lp = par == null ? value : par.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return par == null ? lr : par.rotation * lr; }
			set { lr = par == null ? value : Quaternion.Inverse(par.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		// Setting the parent keeps the world position, rotation and scale.
		public Transform parent {
			get { return par; }
			set {
				var p = position; var r = rotation; var s = lossyScale;
				if (par != null) par.kids.Remove(this);
				par = value;
				if (par != null) par.kids.Add(this);
				position = p; rotation = r;
				var ps = par == null ? Vector3.one : par.lossyScale;
				ls = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
			}
		}
		public Transform root { get { return par == null ? this : par.root; } }

		public Transform Find(string path) {
			Transform t = this;
			foreach (var part in path.Split('/')) {
				t = t.kids.FirstOrDefault(k => k.gameObject.name == part && !k.destroyed);
				if (t == null) return null;
			}
			return t;
		}

		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p) {
			var s = lossyScale;
			var l = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
		}
		public IEnumerator GetEnumerator() { return kids.ToList().GetEnumerator(); }

		internal override Component CloneFor(GameObject owner) {
			var t = (Transform)base.CloneFor(owner);
			t.par = null;
			t.kids = new List<Transform>();
			return t;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public Type m_Type0, m_Type1;
		public RequireComponent(Type type) { m_Type0 = type; }
		public RequireComponent(Type type, Type type2) { m_Type0 = type; m_Type1 = type2; }
	}
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	public class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class YieldInstruction { }
	public class Coroutine : YieldInstruction { internal bool done; }
	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
}
