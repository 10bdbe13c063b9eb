// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and Transform.
// Destroyed objects compare equal to null; Instantiate clones a whole tree; messages run through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public class Object {
	internal bool destroyed;
	string own_name = "";
	public virtual string name { get { return own_name; } set { own_name = value; } }
	public HideFlags hideFlags;
	/// <summary>
	/// RuntimeHelpers.GetHashCode is not guaranteed to be unique, so two live objects can share an
	/// id in this stub. Unity's instance ids are unique.
	/// </summary>
	public int GetInstanceID(){ return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

	static bool is_null(Object o){ return o is null || o.destroyed; }
	public static bool operator ==(Object a, Object b){ return is_null(a) ? is_null(b) : !is_null(b) && ReferenceEquals(a, b); }
	public static bool operator !=(Object a, Object b){ return !(a == b); }
	public static implicit operator bool(Object o){ return !is_null(o); }
	public override bool Equals(object o){ return o is Object u ? this == u : o == null && is_null(this); }
	public override int GetHashCode(){ return GetInstanceID(); }
	public override string ToString(){ return name + " (" + GetType().Name + ")"; }

	public static void Destroy(Object o){ Engine.destroy(o, 0); }
	public static void Destroy(Object o, float t){ Engine.destroy(o, t); }
	public static void DontDestroyOnLoad(Object o){
		GameObject g = o as GameObject ?? (o as Component)?.gameObject;
		if (g != null) Engine.kept.Add(g.transform.root.gameObject);
	}
	public static T Instantiate<T>(T original) where T : Object { return (T)Engine.clone(original, null, null); }
	public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Engine.clone(original, position, rotation); }
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){ return Engine.clone(original, position, rotation); }
	public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
	/// <summary>
	/// Only components are searched, so asking for GameObject gives an empty array in this stub.
	/// Unity returns the active GameObjects for that type.
	/// </summary>
	public static Object[] FindObjectsOfType(Type t){
		return Engine.live_objects().Where(g => g.activeInHierarchy).SelectMany(g => g.components)
			.Where(c => t.IsInstanceOfType(c)).Cast<Object>().ToArray();
	}
	public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
}

public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }
public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
public enum Space { World, Self }

public sealed class GameObject : Object {
	internal List<Component> components = new List<Component>();
	internal bool is_prefab;
	bool active_self = true;
	public string tag = "Untagged";
	public int layer;
	public Transform transform { get; }
	public GameObject gameObject => this;

	public GameObject() : this("New Game Object"){}
	public GameObject(string name){
		this.name = name;
		transform = new Transform();
		transform.attach(this);
		components.Add(transform);
		Engine.register(this);
	}
	public GameObject(string name, params Type[] types) : this(name){
		foreach (var t in types) AddComponent(t);
	}

	public bool activeSelf => active_self;
	public bool activeInHierarchy => active_self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
	public void SetActive(bool v){
		if (active_self == v) return;
		active_self = v;
		// Only activation is passed on to Engine. Turning an object off just clears the flag and
		// sends its scripts nothing, whereas Unity calls OnDisable on them.
		if (activeInHierarchy) Engine.wake_tree(this);
	}

	public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
	public Component AddComponent(Type t){
		foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
			foreach (Type need in new[] { r.m_Type0, r.m_Type1 })
				if (need != null && GetComponent(need) == null) AddComponent(need);
		var c = (Component)Activator.CreateInstance(t, true);
		c.attach(this);
		if (c is MonoBehaviour) Engine.serialized_defaults(c);
		components.Add(c);
		Engine.woken(c);
		return c;
	}
	public T GetComponent<T>(){ return components.OfType<T>().FirstOrDefault(); }
	public Component GetComponent(Type t){ return components.FirstOrDefault(c => t.IsInstanceOfType(c)); }
	public Component GetComponent(string type){ return components.FirstOrDefault(c => Engine.type_named(c.GetType(), type)); }
	public T[] GetComponentsInChildren<T>(){ return transform.tree(false).SelectMany(g => g.components.OfType<T>()).ToArray(); }
	public T GetComponentInChildren<T>(){ return GetComponentsInChildren<T>().FirstOrDefault(); }

	public void SendMessage(string method){ Engine.send(this, method, null, false, SendMessageOptions.RequireReceiver); }
	public void SendMessage(string method, object value){ Engine.send(this, method, value, true, SendMessageOptions.RequireReceiver); }
	public void SendMessage(string method, SendMessageOptions options){ Engine.send(this, method, null, false, options); }
	public void SendMessage(string method, object value, SendMessageOptions options){ Engine.send(this, method, value, true, options); }

	public static GameObject Find(string name){
		if (name.Contains("/")){
			string[] parts = name.Trim('/').Split('/');
			foreach (var root in Engine.live_objects().Where(g => g.transform.parent == null && g.name == parts[0] && g.activeInHierarchy)){
				Transform t = root.transform.Find(string.Join("/", parts.Skip(1)));
				if (parts.Length == 1) return root;
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
		return Engine.live_objects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
	}
	public static GameObject[] FindGameObjectsWithTag(string tag){ return Engine.live_objects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
}

public class Component : Object {
	GameObject owner;
	internal void attach(GameObject g){ owner = g; }
	public GameObject gameObject => owner;
	public Transform transform => owner?.transform;
	public override string name { get { return owner?.name; } set { owner.name = value; } }
	public string tag { get { return owner.tag; } set { owner.tag = value; } }
	public T GetComponent<T>(){ return owner.GetComponent<T>(); }
	public Component GetComponent(Type t){ return owner.GetComponent(t); }
	public Component GetComponent(string type){ return owner.GetComponent(type); }
	public T[] GetComponentsInChildren<T>(){ return owner.GetComponentsInChildren<T>(); }
	public T GetComponentInChildren<T>(){ return owner.GetComponentInChildren<T>(); }
	public void SendMessage(string method){ owner.SendMessage(method); }
	public void SendMessage(string method, object value){ owner.SendMessage(method, value); }
	public void SendMessage(string method, object value, SendMessageOptions options){ owner.SendMessage(method, value, options); }
}

public class Behaviour : Component {
	/// <summary>
	/// This is a plain field, so setting it calls neither OnEnable nor OnDisable. Unity's enabled
	/// property calls both.
	/// </summary>
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	internal bool awoken, started;
	internal List<Engine.Routine> routines = new List<Engine.Routine>();
	public static void print(object message){ Debug.Log(message); }
	public Coroutine StartCoroutine(IEnumerator routine){
		var r = new Engine.Routine { body = routine };
		routines.Add(r);
		Engine.step_routine(this, r);
		// The returned Coroutine carries no link to the routine it started. In Unity the handle
		// identifies the routine and can be passed to StopCoroutine.
		return new Coroutine();
	}
	public Coroutine StartCoroutine(string method){
		var m = Engine.method(GetType(), method);
		return StartCoroutine((IEnumerator)m.Invoke(this, null));
	}
}

public sealed class Coroutine {}
public class YieldInstruction {}
public sealed class WaitForSeconds : YieldInstruction {
	internal float seconds;
	public WaitForSeconds(float seconds){ this.seconds = seconds; }
}

public class Transform : Component, IEnumerable {
	Vector3 local_pos;
	Quaternion local_rot = Quaternion.identity;
	Vector3 local_scale = Vector3.one;
	Transform parent_t;
	internal List<Transform> children = new List<Transform>();

	public Vector3 localPosition { get { return local_pos; } set { local_pos = value; } }
	public Quaternion localRotation { get { return local_rot; } set { local_rot = value; } }
	public Vector3 localScale { get { return local_scale; } set { local_scale = value; } }
	public Vector3 localEulerAngles { get { return local_rot.eulerAngles; } set { local_rot = Quaternion.Euler(value); } }
	public Vector3 lossyScale => parent_t == null ? local_scale : Vector3.Scale(parent_t.lossyScale, local_scale);

	public Vector3 position {
		get { return parent_t == null ? local_pos : parent_t.TransformPoint(local_pos); }
		set { local_pos = parent_t == null ? value : parent_t.InverseTransformPoint(value); }
	}
	public Quaternion rotation {
		get { return parent_t == null ? local_rot : parent_t.rotation * local_rot; }
		set { local_rot = parent_t == null ? value : Quaternion.Inverse(parent_t.rotation) * value; }
	}
	public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
	public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
	public Vector3 right => rotation * Vector3.right;
	public Vector3 up => rotation * Vector3.up;

	public Vector3 TransformPoint(Vector3 p){ return position + rotation * Vector3.Scale(lossyScale, p); }
	public Vector3 InverseTransformPoint(Vector3 p){
		Vector3 s = lossyScale, l = Quaternion.Inverse(rotation) * (p - position);
		return new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
	}
	public Vector3 TransformDirection(Vector3 d){ return rotation * d; }
	public Vector3 InverseTransformDirection(Vector3 d){ return Quaternion.Inverse(rotation) * d; }

	public Transform parent {
		get { return parent_t; }
		set { SetParent(value, true); }
	}
	public void SetParent(Transform p){ SetParent(p, true); }
	public void SetParent(Transform p, bool keep_world){
		Vector3 wp = position, ws = lossyScale;
		Quaternion wr = rotation;
		parent_t?.children.Remove(this);
		parent_t = p;
		p?.children.Add(this);
		if (keep_world){
			rotation = wr;
			position = wp;
			Vector3 ps = p == null ? Vector3.one : p.lossyScale;
			local_scale = new Vector3(ps.x == 0 ? ws.x : ws.x / ps.x, ps.y == 0 ? ws.y : ws.y / ps.y, ps.z == 0 ? ws.z : ws.z / ps.z);
		}
	}
	public Transform root => parent_t == null ? this : parent_t.root;
	public int childCount => children.Count;
	public Transform GetChild(int i){ return children[i]; }
	public Transform Find(string path){
		Transform t = this;
		foreach (string part in path.Split('/')){
			t = t.children.FirstOrDefault(c => c.name == part);
			if (t == null) return null;
		}
		return t;
	}
	public IEnumerator GetEnumerator(){ return children.ToList().GetEnumerator(); }
	// this object and its descendants, depth first; inactive ones skipped unless asked for
	internal IEnumerable<GameObject> tree(bool include_inactive){
		if (!include_inactive && !gameObject.activeSelf) yield break;
		yield return gameObject;
		foreach (var c in children.ToList())
			foreach (var g in c.tree(include_inactive)) yield return g;
	}

	public void Translate(Vector3 d){ Translate(d, Space.Self); }
	public void Translate(float x, float y, float z){ Translate(new Vector3(x, y, z), Space.Self); }
	public void Translate(Vector3 d, Space space){ position += space == Space.Self ? rotation * d : d; }
	public void Rotate(Vector3 e){ Rotate(e, Space.Self); }
	public void Rotate(float x, float y, float z){ Rotate(new Vector3(x, y, z), Space.Self); }
	public void Rotate(float x, float y, float z, Space space){ Rotate(new Vector3(x, y, z), space); }
	public void Rotate(Vector3 e, Space space){
		Quaternion q = Quaternion.Euler(e);
		if (space == Space.Self) local_rot = local_rot * q;
		else rotation = q * rotation;
	}
	public void Rotate(Vector3 axis, float angle){ local_rot = local_rot * Quaternion.AngleAxis(angle, axis); }
	public void LookAt(Transform t){ LookAt(t.position); }
	public void LookAt(Vector3 p){ LookAt(p, Vector3.up); }
	public void LookAt(Vector3 p, Vector3 up){ if ((p - position).sqrMagnitude > 0) rotation = Quaternion.LookRotation(p - position, up); }
}
}
