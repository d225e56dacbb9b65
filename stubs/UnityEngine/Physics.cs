// Stand-in for the Unity engine, written from the game's calls: plain physics with axis-aligned boxes
// (no rotation), triggers, a character controller and rigidbodies under gravity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;

		public Rigidbody attachedRigidbody {
			get { for (var t = transform; t != null; t = t.parent) { var r = t.gameObject.rigidbody; if (r) return r; } return null; }
		}
		internal virtual Vector3 Center { get { return transform.position; } }
		internal virtual Vector3 Size { get { return Vector3.zero; } }
		internal Vector3 Min { get { return Center - Size * 0.5f; } }
		internal Vector3 Max { get { return Center + Size * 0.5f; } }
		/// <summary>
		/// Contains and Overlaps test only x and y, so two boxes at any depth still meet; Unity's
		/// colliders overlap only when they also meet on z.
		/// </summary>
		internal bool Contains(Vector3 p) { return p.x >= Min.x && p.x <= Max.x && p.y >= Min.y && p.y <= Max.y; }
		internal bool Overlaps(Collider o) { return Physics.Overlap(Min, Max, o.Min, o.Max); }
		internal bool Moves { get { return this is CharacterController || attachedRigidbody; } }
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
		public Vector3 center;
		internal override Vector3 Center { get { return transform.position + Vector3.Scale(transform.lossyScale, center); } }
		internal override Vector3 Size { get { var s = Vector3.Scale(transform.lossyScale, size); return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); } }
	}

	public class ControllerColliderHit {
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public Vector3 moveDirection { get; internal set; }
	}

	public class Collision {
		public Collider collider { get; internal set; }
	}

	// A capsule taken as a box: 2 radius wide, height tall, around center.
	public class CharacterController : Collider {
		public float height = 2, radius = 0.5f;
		public Vector3 center;
		public bool isGrounded { get; private set; }
		public CollisionFlags collisionFlags { get; private set; }
		internal override Vector3 Center { get { return transform.position + center; } }
		internal override Vector3 Size { get { return new Vector3(radius * 2, Math.Max(height, radius * 2), radius * 2); } }

		// Moves by the axis, x then y, pushing out of solid colliders and reporting each hit.
		public CollisionFlags Move(Vector3 motion) {
			var flags = CollisionFlags.None;
			var hits = new List<ControllerColliderHit>();
			var solids = Physics.Solids().Where(c => c.transform.root != transform.root).ToList();
			var pos = transform.position;
			var half = Size * 0.5f;
			// Only x and y are pushed out of solids, and z motion at the end is applied with no
			// collision check, unlike Unity's CharacterController, which collides its capsule on
			// all three axes.
			for (int axis = 0; axis < 2; axis++) {
				if (motion[axis] == 0) continue;
				pos[axis] += motion[axis];
				foreach (var c in solids) {
					var min = pos + center - half; var max = pos + center + half;
					if (!Physics.Overlap(min, max, c.Min, c.Max)) continue;
					var n = Vector3.zero;
					if (motion[axis] > 0) { pos[axis] -= max[axis] - c.Min[axis]; n[axis] = -1; }
					else { pos[axis] += c.Max[axis] - min[axis]; n[axis] = 1; }
					flags |= axis == 0 ? CollisionFlags.Sides : motion.y < 0 ? CollisionFlags.Below : CollisionFlags.Above;
					var point = pos + center - Vector3.Scale(n, half);
					hits.Add(new ControllerColliderHit { collider = c, normal = n, point = point, moveDirection = motion.normalized });
				}
			}
			pos.z += motion.z;
			transform.position = pos;
			collisionFlags = flags;
			isGrounded = (flags & CollisionFlags.Below) != 0;
			foreach (var h in hits) Host.Send(gameObject, "OnControllerColliderHit", h);
			return flags;
		}
	}

	public class Rigidbody : Component {
		public float mass = 1;
		public bool isKinematic, useGravity = true, freezeRotation;
		Vector3 v, force;
		internal bool sleeping;
		public Vector3 velocity { get { return v; } set { v = value; sleeping = false; } }
		public void AddForce(Vector3 f) { force += f; sleeping = false; }
		public void Sleep() { sleeping = true; v = Vector3.zero; }
		public void WakeUp() { sleeping = false; }

		internal void Step(float dt) {
			if (isKinematic || sleeping) { force = Vector3.zero; return; }
			if (useGravity) v += Physics.gravity * dt;
			v += force / mass * dt;
			force = Vector3.zero;
			var box = gameObject.collider;
			var pos = transform.position;
			var solids = Physics.Solids().Where(c => c.transform.root != transform.root).ToList();
			for (int axis = 0; axis < 3; axis++) {
				pos[axis] += v[axis] * dt;
				// The z axis never collides here, while a Unity Rigidbody collides on every axis.
				if (!box || box.isTrigger || axis == 2) continue;
				transform.position = pos;
				foreach (var c in solids) {
					if (!box.Overlaps(c)) continue;
					pos[axis] += v[axis] > 0 ? c.Min[axis] - box.Max[axis] : c.Max[axis] - box.Min[axis];
					v[axis] = 0;
					transform.position = pos;
					Physics.Touch(box, c);
				}
			}
			transform.position = pos;
		}
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static HashSet<string> touching = new HashSet<string>();
		static HashSet<string> touchingNow = new HashSet<string>();
		static Dictionary<string, Collider[]> overlaps = new Dictionary<string, Collider[]>();

		const float Skin = 1e-4f;
		internal static bool Overlap(Vector3 aMin, Vector3 aMax, Vector3 bMin, Vector3 bMax) {
			return aMin.x < bMax.x - Skin && aMax.x > bMin.x + Skin && aMin.y < bMax.y - Skin && aMax.y > bMin.y + Skin;
		}
		static List<Collider> All() { return Host.Live().SelectMany(g => g.comps.OfType<Collider>()).Where(c => c && c.enabled).ToList(); }
		internal static List<Collider> Solids() { return All().Where(c => !c.isTrigger).ToList(); }

		// A rigidbody first touching a solid collider: OnCollisionEnter to both.
		internal static void Touch(Collider a, Collider b) {
			var key = a.GetInstanceID() + ":" + b.GetInstanceID();
			touchingNow.Add(key);
			if (touching.Contains(key)) return;
			Host.Send(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
			Host.Send(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
		}

		// The physics step: rigidbodies move, then trigger overlaps where one side is a trigger and one
		// side moves send OnTriggerEnter, OnTriggerStay and OnTriggerExit to both objects.
		internal static void Simulate(float dt) {
			touchingNow = new HashSet<string>();
			foreach (var r in Host.Live().SelectMany(g => g.comps.OfType<Rigidbody>()).ToList()) if (r) r.Step(dt);
			touching = touchingNow;
			var all = All();
			var now = new Dictionary<string, Collider[]>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					if (!(a.isTrigger || b.isTrigger) || !(a.Moves || b.Moves) || a.transform.root == b.transform.root || !a.Overlaps(b)) continue;
					now[a.GetInstanceID() + ":" + b.GetInstanceID()] = new[] { a, b };
				}
			foreach (var p in now) Both(overlaps.ContainsKey(p.Key) ? "OnTriggerStay" : "OnTriggerEnter", p.Value);
			foreach (var p in overlaps) if (!now.ContainsKey(p.Key)) Both("OnTriggerExit", p.Value);
			overlaps = now;
		}
		static void Both(string message, Collider[] pair) {
			if (pair[0] && pair[1] && pair[0].gameObject.activeInHierarchy) Host.Send(pair[0].gameObject, message, pair[1]);
			if (pair[0] && pair[1] && pair[1].gameObject.activeInHierarchy) Host.Send(pair[1].gameObject, message, pair[0]);
		}
		internal static void Reset() { touching.Clear(); overlaps.Clear(); }
	}
}
