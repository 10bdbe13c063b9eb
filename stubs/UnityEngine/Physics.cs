// Stand-in for Unity's physics (no solver): colliders as boxes through their transforms, rays,
// Rigidbody motion under gravity and drag, pushed out of static solids with floor friction,
// trigger enter/stay, and OnMouseOver.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

public class Collider : Component {
	public bool enabled = true;
	public bool isTrigger;
	public Rigidbody attachedRigidbody {
		get { for (Transform t = transform; t != null; t = t.parent){ var r = t.GetComponent<Rigidbody>(); if (r) return r; } return null; }
	}
	internal virtual Vector3 local_center => Vector3.zero;
	internal virtual Vector3 local_size => Vector3.one;
	internal bool live => enabled && !destroyed && gameObject.activeInHierarchy && !gameObject.is_prefab;
	// world-aligned box around the oriented one
	internal (Vector3 min, Vector3 max) box(){
		Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
		for (int i = 0; i < 8; i++){
			Vector3 c = local_center + Vector3.Scale(local_size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
			Vector3 w = transform.TransformPoint(c);
			min = Vector3.Min(min, w); max = Vector3.Max(max, w);
		}
		return (min, max);
	}
	public Bounds bounds { get { var b = box(); return new Bounds((b.min + b.max) * 0.5f, b.max - b.min); } }
}
public class BoxCollider : Collider {
	public Vector3 center, size = Vector3.one;
	internal override Vector3 local_center => center;
	internal override Vector3 local_size => size;
}
public class SphereCollider : Collider {
	public Vector3 center;
	public float radius = 0.5f;
	internal override Vector3 local_center => center;
	/// <summary>
	/// A sphere is treated as its bounding cube for rays, pushes and triggers, so hits near the
	/// cube's corners count here but miss Unity's sphere. Capsules likewise become boxes.
	/// </summary>
	internal override Vector3 local_size => Vector3.one * radius * 2;
}
public class CapsuleCollider : Collider {
	public Vector3 center;
	public float radius = 0.5f, height = 2;
	public int direction = 1;
	internal override Vector3 local_center => center;
	internal override Vector3 local_size { get { var s = Vector3.one * radius * 2; s[direction] = Math.Max(height, radius * 2); return s; } }
}
// Mesh and terrain shapes are boxes whose size the host sets.
public class MeshCollider : Collider {
	public Vector3 size = Vector3.one;
	internal override Vector3 local_size => size;
}
public class TerrainCollider : Collider {
	public Vector3 size = Vector3.one;
	internal override Vector3 local_size => size;
}
public class CharacterJoint : Component {
	public Rigidbody connectedBody;
}

public struct Bounds {
	public Vector3 center, size;
	public Bounds(Vector3 center, Vector3 size){ this.center = center; this.size = size; }
	public Vector3 extents => size * 0.5f;
	public Vector3 min => center - extents;
	public Vector3 max => center + extents;
}

public class Rigidbody : Component {
	public Vector3 velocity, angularVelocity;
	public bool isKinematic, useGravity = true, freezeRotation;
	public float mass = 1, drag, angularDrag = 0.05f, maxAngularVelocity = 7;
	internal Vector3 push, turn;
	public void AddForce(Vector3 f){ AddForce(f, ForceMode.Force); }
	public void AddForce(Vector3 f, ForceMode mode){ push += change(f, mode); }
	public void AddForce(float x, float y, float z){ AddForce(new Vector3(x, y, z)); }
	public void AddTorque(Vector3 t, ForceMode mode = ForceMode.Force){ turn += change(t, mode); }
	public void AddRelativeTorque(Vector3 t, ForceMode mode = ForceMode.Force){ AddTorque(transform.rotation * t, mode); }
	Vector3 change(Vector3 f, ForceMode mode){
		switch (mode){
			case ForceMode.Force: return f * (Time.fixedDeltaTime / mass);
			case ForceMode.Acceleration: return f * Time.fixedDeltaTime;
			case ForceMode.Impulse: return f / mass;
			default: return f;
		}
	}
}

public struct RaycastHit {
	public Collider collider { get; internal set; }
	public Vector3 point { get; internal set; }
	public Vector3 normal { get; internal set; }
	public float distance { get; internal set; }
	public Transform transform => collider?.transform;
	public Rigidbody rigidbody => collider?.attachedRigidbody;
}

public struct Ray {
	public Vector3 origin, direction;
	public Ray(Vector3 origin, Vector3 direction){ this.origin = origin; this.direction = direction.normalized; }
}

public static class Physics {
	/// <summary>
	/// Gravity is a fixed constant on y in this stub. Unity's Physics.gravity is a vector that can
	/// be set.
	/// </summary>
	public const float gravity_y = -9.81f;
	static HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
	static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
	internal static void reset(){ ignored.Clear(); touching.Clear(); }

	public static void IgnoreCollision(Collider a, Collider b){ IgnoreCollision(a, b, true); }
	public static void IgnoreCollision(Collider a, Collider b, bool ignore){
		if (a is null || b is null) throw new NullReferenceException("IgnoreCollision: collider is null");
		if (ignore){ ignored.Add((a, b)); ignored.Add((b, a)); }
		else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
	}

	static IEnumerable<Collider> colliders(){
		return Engine.live_objects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
	}

	public static bool Raycast(Vector3 origin, Vector3 dir){ return Raycast(origin, dir, out _, float.PositiveInfinity, -5); }
	public static bool Raycast(Vector3 origin, Vector3 dir, float dist){ return Raycast(origin, dir, out _, dist, -5); }
	public static bool Raycast(Vector3 origin, Vector3 dir, out RaycastHit hit){ return Raycast(origin, dir, out hit, float.PositiveInfinity, -5); }
	public static bool Raycast(Vector3 origin, Vector3 dir, out RaycastHit hit, float dist){ return Raycast(origin, dir, out hit, dist, -5); }
	public static bool Raycast(Ray ray, out RaycastHit hit){ return Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity, -5); }
	public static bool Raycast(Vector3 origin, Vector3 dir, out RaycastHit hit, float dist, int mask){
		hit = default;
		if (dir.sqrMagnitude < 1e-12f) return false;
		dir = dir.normalized;
		float best = dist;
		foreach (var c in colliders()){
			if ((mask & (1 << c.gameObject.layer)) == 0) continue;
			if (ray_box(c, origin, dir, out float d, out Vector3 n) && d <= best){
				best = d;
				hit = new RaycastHit { collider = c, point = origin + dir * d, normal = n, distance = d };
			}
		}
		return hit.collider != null;
	}
	// The ray in the collider's own space against its box; a box holding the origin is not hit.
	static bool ray_box(Collider c, Vector3 origin, Vector3 dir, out float dist, out Vector3 normal){
		dist = 0; normal = Vector3.zero;
		Transform t = c.transform;
		Vector3 o = t.InverseTransformPoint(origin), e = t.InverseTransformPoint(origin + dir) - o;
		Vector3 min = c.local_center - c.local_size * 0.5f, max = c.local_center + c.local_size * 0.5f;
		float near = float.NegativeInfinity, far = float.PositiveInfinity;
		int axis = -1; float side = 0;
		for (int i = 0; i < 3; i++){
			if (Math.Abs(e[i]) < 1e-9f){
				if (o[i] < min[i] || o[i] > max[i]) return false;
				continue;
			}
			float a = (min[i] - o[i]) / e[i], b = (max[i] - o[i]) / e[i];
			float s = -Math.Sign(e[i]);
			if (a > b){ float x = a; a = b; b = x; }
			if (a > near){ near = a; axis = i; side = s; }
			if (b < far) far = b;
		}
		if (near > far || near <= 0 || axis < 0) return false;
		Vector3 ln = Vector3.zero; ln[axis] = side;
		normal = t.TransformDirection(ln).normalized;
		dist = near; // e is one world unit of the ray, so the parameter is world distance
		return true;
	}

	static bool overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b){
		return a.min.x <= b.max.x && a.max.x >= b.min.x && a.min.y <= b.max.y && a.max.y >= b.min.y && a.min.z <= b.max.z && a.max.z >= b.min.z;
	}

	internal static void step(){
		float dt = Time.fixedDeltaTime;
		var all = colliders().ToList();
		var solid = all.Where(c => !c.isTrigger && c.attachedRigidbody == null).ToList();
		foreach (var rb in Engine.live_objects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList()){
			if (rb.isKinematic){ rb.push = rb.turn = Vector3.zero; continue; }
			rb.velocity += rb.push; rb.push = Vector3.zero;
			rb.angularVelocity += rb.turn; rb.turn = Vector3.zero;
			if (rb.angularVelocity.magnitude > rb.maxAngularVelocity) rb.angularVelocity = rb.angularVelocity.normalized * rb.maxAngularVelocity;
			if (rb.useGravity) rb.velocity += new Vector3(0, gravity_y * dt, 0);
			if (rb.drag > 0) rb.velocity *= Mathf.Clamp01(1 - rb.drag * dt);
			rb.transform.position += rb.velocity * dt;
			if (rb.angularVelocity.sqrMagnitude > 0 && !rb.freezeRotation)
				rb.transform.rotation = Quaternion.AngleAxis(rb.angularVelocity.magnitude * dt * Mathf.Rad2Deg, rb.angularVelocity) * rb.transform.rotation;
			Collider own = rb.GetComponent<Collider>();
			if (own == null || !own.live || own.isTrigger) continue;
			// A solid body is moved out of each static solid collider along the shortest way (out of
			// a terrain, up), and its velocity into it stops; resting on a floor, friction (0.6
			// against gravity) slows it.
			bool on_floor = false;
			foreach (var s in solid){
				if (ignored.Contains((own, s))) continue;
				var me = own.box();
				var b = s.box();
				float depth = float.MaxValue; int axis = 0, side = 0;
				for (int i = 0; i < 3; i++){
					float up = b.max[i] - me.min[i], down = me.max[i] - b.min[i];
					if (up < depth){ depth = up; axis = i; side = 1; }
					if (down < depth){ depth = down; axis = i; side = -1; }
				}
				if (depth <= 1e-4f) continue;
				if (s is TerrainCollider){ depth = b.max.y - me.min.y; axis = 1; side = 1; }   // a heightfield pushes up
				Vector3 shift = Vector3.zero;
				shift[axis] = side * depth;
				// Contacts with solids only move the body and stop its velocity; no
				// OnCollisionEnter or OnCollisionStay is sent, though Unity sends both.
				rb.transform.position += shift;
				Vector3 v = rb.velocity;
				if (v[axis] * side < 0){ v[axis] = 0; rb.velocity = v; }
				if (axis == 1 && side > 0) on_floor = true;
			}
			if (!on_floor) continue;
			Vector3 flat = new Vector3(rb.velocity.x, 0, rb.velocity.z);
			float slow = 0.6f * -gravity_y * dt;
			flat = flat.magnitude <= slow ? Vector3.zero : flat * (1 - slow / flat.magnitude);
			rb.velocity = new Vector3(flat.x, rb.velocity.y, flat.z);
		}
		triggers(colliders().ToList());
	}

	static void triggers(List<Collider> all){
		var boxes = all.Select(c => (c, c.box(), c.attachedRigidbody != null)).ToList();
		var now = new HashSet<(Collider, Collider)>();
		var events = new List<(Collider, Collider, bool)>();
		for (int i = 0; i < boxes.Count; i++)
			for (int j = i + 1; j < boxes.Count; j++){
				var (a, ab, ar) = boxes[i];
				var (b, bb, br) = boxes[j];
				if (!(a.isTrigger || b.isTrigger) || !(ar || br) || ignored.Contains((a, b))) continue;
				if (a.attachedRigidbody != null && a.attachedRigidbody == b.attachedRigidbody) continue;
				if (!overlap(ab, bb)) continue;
				now.Add((a, b));
				events.Add((a, b, touching.Contains((a, b)) || touching.Contains((b, a))));
			}
		// Pairs that have stopped overlapping are simply dropped from touching. Unity sends
		// OnTriggerExit for such pairs, and that message never occurs here.
		touching = now;
		foreach (var (a, b, stay) in events){
			string m = stay ? "OnTriggerStay" : "OnTriggerEnter";
			tell(a, m, b);
			tell(b, m, a);
		}
	}
	static void tell(Collider self, string m, Collider other){
		if (!self.live || !other.live) return;
		// Disabled MonoBehaviours are skipped in this stub. Unity sends trigger messages to
		// disabled MonoBehaviours as well.
		foreach (var g in new[] { self.gameObject, self.attachedRigidbody?.gameObject }.Distinct())
			if (g != null && g.activeInHierarchy)
				foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
					if (b.enabled && !b.destroyed) Engine.message(b, m, other);
	}

	internal static void mouse_over(){
		Camera cam = Camera.current_camera();
		if (cam == null) return;
		Ray r = cam.ScreenPointToRay(Input.mousePosition);
		// Mask -1 includes the Ignore Raycast layer, so objects on that layer get OnMouseOver
		// here. Unity leaves them out of OnMouse events.
		if (!Raycast(r.origin, r.direction, out RaycastHit hit, float.PositiveInfinity, -1)) return;
		foreach (var b in hit.collider.gameObject.components.OfType<MonoBehaviour>().ToList())
			if (b.enabled) Engine.message(b, "OnMouseOver");
	}
}
}
