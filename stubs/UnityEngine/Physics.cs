// A stand-in for the Unity engine: box colliders, raycasts, trigger and collision messages, and
// wheels. Rigidbodies only hold their values: there are no dynamics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero, size = Vector3.one;

		internal bool Intersect(Vector3 origin, Vector3 direction, out float distance)
		{
			Vector3 o = transform.InverseTransformPoint(origin) - center;
			Vector3 d = transform.InverseTransformPoint(origin + direction) - center - o;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, half = { size.x / 2, size.y / 2, size.z / 2 };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-7f) { if (Math.Abs(os[i]) > half[i]) { distance = 0; return false; } continue; }
				float t1 = (-half[i] - os[i]) / ds[i], t2 = (half[i] - os[i]) / ds[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = near;
			return near <= far && near > 0;
		}

		internal (Vector3 min, Vector3 max) Bounds()
		{
			Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = min * -1;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = center + Vector3.Scale(size / 2, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
				Vector3 p = transform.TransformPoint(corner);
				min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
				max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
			}
			return (min, max);
		}

		/// <summary>
		/// Compares world-aligned boxes around each collider. Rotated boxes can therefore count as
		/// touching here when Unity's exact oriented test finds a gap.
		/// </summary>
		internal static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b) =>
			a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z;
	}

	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 centerOfMass;
		public void AddForce(Vector3 force) { }
	}

	public struct WheelHit
	{
		public float sidewaysSlip, forwardSlip;
	}

	public class WheelCollider : Collider
	{
		public float brakeTorque;
		internal Vector3 lastPosition, velocity;
		internal bool measured;

		// Sideways slip is the wheel's speed along its own right over the last frame.
		public bool GetGroundHit(out WheelHit hit)
		{
			// The wheel always reports ground contact and forwardSlip stays zero. Unity's
			// GetGroundHit returns false for a wheel in the air and fills both slips from its tire
			// model.
			hit = new WheelHit { sidewaysSlip = Vector3.Dot(velocity, transform.right) };
			return true;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform => collider.transform;
	}

	public struct ContactPoint
	{
		public Collider thisCollider, otherCollider;
	}

	public class Collision
	{
		public ContactPoint[] contacts;
	}

	public static class Physics
	{
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

		internal static void Clear() => touching.Clear();

		static IEnumerable<T> Live<T>() where T : Collider =>
			Engine.Live().SelectMany(g => g.components).OfType<T>().Where(c => c.enabled);

		public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity);
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) => Raycast(ray.origin, ray.direction, out hit, maxDistance);

		// The nearest collider on the ray, passing over those that contain its start.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit { distance = float.PositiveInfinity };
			direction = direction.normalized;
			foreach (BoxCollider b in Live<BoxCollider>())
				if (b.Intersect(origin, direction, out float d) && d <= maxDistance && d < hit.distance)
					hit = new RaycastHit { collider = b, distance = d, point = origin + direction * d };
			return hit.collider != null;
		}

		static Rigidbody Body(Component c)
		{
			for (Transform t = c.transform; t != null; t = t.parent)
				if (t.GetComponent<Rigidbody>() is Rigidbody r) return r;
			return null;
		}

		static void Send(Component receiver, string message, object argument) => Engine.Deliver(receiver.gameObject, message, argument);

		static Collision Between(BoxCollider self, BoxCollider other) =>
			new Collision { contacts = new[] { new ContactPoint { thisCollider = self, otherCollider = other } } };

		// After the Updates of a frame: trigger enters and collision enter, stay and exit.
		internal static void Step()
		{
			foreach (WheelCollider w in Live<WheelCollider>())
			{
				Vector3 p = w.transform.position;
				w.velocity = w.measured ? (p - w.lastPosition) / Time.deltaTime : Vector3.zero;
				w.lastPosition = p; w.measured = true;
			}
			BoxCollider[] boxes = Live<BoxCollider>().ToArray();
			Rigidbody[] bodies = boxes.Select(Body).ToArray();
			var bounds = boxes.Select(b => b.Bounds()).ToArray();
			var now = new HashSet<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < boxes.Length; i++)
				for (int j = i + 1; j < boxes.Length; j++)
				{
					BoxCollider a = boxes[i], b = boxes[j];
					Rigidbody ra = bodies[i], rb = bodies[j];
					if ((ra == null && rb == null) || ra == rb || (a.isTrigger && b.isTrigger) || !BoxCollider.Overlap(bounds[i], bounds[j])) continue;
					now.Add((a, b));
					bool entered = !touching.Contains((a, b));
					if (a.isTrigger || b.isTrigger)
					{
						if (!entered) continue;
						// Only the object with the Rigidbody hears the trigger. Unity also sends
						// OnTriggerEnter to the trigger collider's own object.
						if (b.isTrigger && ra != null) Send(ra, "OnTriggerEnter", b);
						if (a.isTrigger && rb != null) Send(rb, "OnTriggerEnter", a);
						continue;
					}
					string message = entered ? "OnCollisionEnter" : "OnCollisionStay";
					Send((Component)ra ?? a, message, Between(a, b));
					Send((Component)rb ?? b, message, Between(b, a));
				}
			foreach (var (a, b) in touching.Where(p => !now.Contains(p) && !p.Item1.isTrigger && !p.Item2.isTrigger && p.Item1 && p.Item2))
			{
				Send((Component)Body(a) ?? a, "OnCollisionExit", Between(a, b));
				Send((Component)Body(b) ?? b, "OnCollisionExit", Between(b, a));
			}
			touching = now;
		}
	}
}
