// Stand-in for the Unity engine (not the engine itself): plain physics, written from the game's
// callers. Bodies move by their velocities, hinges turn to their spring's target, rays hit box and
// terrain colliders, and overlapping colliders send trigger and collision messages. No gravity, no
// collision response.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public Vector3 centerOfMass;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode) { velocity += force * (Time.deltaTime / mass); }
		public void AddRelativeForce(Vector3 force) { AddForce(transform.TransformDirection(force)); }
		public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }
		/// <summary>
		/// Divides by mass, where Unity turns torque into angular acceleration through the body's
		/// inertia tensor; the mode argument is ignored.
		/// </summary>
		public void AddTorque(Vector3 torque, ForceMode mode) { angularVelocity += torque * (Time.deltaTime / mass); }
		public void AddRelativeTorque(Vector3 torque) { AddTorque(transform.TransformDirection(torque)); }
	}

	public struct JointSpring
	{
		public float spring;
		public float damper;
		public float targetPosition;
	}

	public class HingeJoint : Component
	{
		public bool useSpring;
		public bool useMotor;
		public JointSpring spring;
		public Vector3 axis = Vector3.right;
		[System.NonSerialized] internal bool hasStart;
		[System.NonSerialized] internal Quaternion startRotation;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody body = t.gameObject.GetComponent<Rigidbody>();
					if (body != null) return body;
				}
				return null;
			}
		}

		internal virtual void Bounds(out Vector3 min, out Vector3 max) { min = max = transform.position; }
		internal virtual bool Raycast(Ray ray, out float distance) { distance = 0; return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override void Bounds(out Vector3 min, out Vector3 max)
		{
			Matrix4x4 m = transform.localToWorldMatrix;
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
				Vector3 p = m.MultiplyPoint3x4(corner);
				min = Vector3.Min(min, p);
				max = Vector3.Max(max, p);
			}
		}

		internal override bool Raycast(Ray ray, out float distance)
		{
			// The ray in the box's own space keeps the same parameter along it.
			Matrix4x4 w2l = transform.worldToLocalMatrix;
			Vector3 o = w2l.MultiplyPoint3x4(ray.origin) - center;
			Vector3 d = w2l.MultiplyVector(ray.direction);
			float tmin = float.MinValue, tmax = float.MaxValue;
			distance = 0;
			for (int i = 0; i < 3; i++)
			{
				float half = Mathf.Abs(size[i]) * 0.5f;
				if (Mathf.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < -half || o[i] > half) return false;
					continue;
				}
				float t1 = (-half - o[i]) / d[i], t2 = (half - o[i]) / d[i];
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				if (t1 > tmin) tmin = t1;
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) return false;
			}
			if (tmin < 0f) return false;
			distance = tmin;
			return true;
		}
	}

	public class Terrain : Behaviour
	{
		/// <summary>
		/// The position is ignored: every point gets the terrain object's own y, where Unity
		/// samples the heightmap at that point.
		/// </summary>
		public float SampleHeight(Vector3 worldPosition) { return transform.position.y; }
	}

	// The flat ground of the Terrain, at its height.
	public class TerrainCollider : Collider
	{
		const float Far = 1e7f;

		internal override void Bounds(out Vector3 min, out Vector3 max)
		{
			min = new Vector3(-Far, -Far, -Far);
			max = new Vector3(Far, transform.position.y, Far);
		}

		internal override bool Raycast(Ray ray, out float distance)
		{
			distance = 0;
			float h = transform.position.y;
			if (ray.direction.y >= 0f || ray.origin.y < h) return false;
			distance = (ray.origin.y - h) / -ray.direction.y;
			return true;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		static HashSet<long> touching = new HashSet<long>();

		static List<Collider> Colliders(List<GameObject> objects)
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in objects)
				if (go.activeInHierarchy)
					foreach (Collider c in go.GetComponents<Collider>())
						if (c.enabled) list.Add(c);
			return list;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float best = maxDistance;
			bool found = false;
			foreach (Collider c in Colliders(EngineHost.AllSceneObjects()))
			{
				float d;
				if (c.Raycast(ray, out d) && d <= best)
				{
					best = d;
					found = true;
					hitInfo.collider = c;
					hitInfo.point = ray.GetPoint(d);
				}
			}
			return found;
		}

		internal static void Step()
		{
			List<GameObject> objects = EngineHost.AllSceneObjects();
			foreach (GameObject go in objects)
			{
				if (!go.activeInHierarchy) continue;
				Rigidbody body = go.GetComponent<Rigidbody>();
				if (body != null)
				{
					if (body.velocity.sqrMagnitude > 0f) go.transform.position += body.velocity * Time.deltaTime;
					float w = body.angularVelocity.magnitude;
					if (w > 0f) go.transform.rotation = Quaternion.AngleAxis(w * Time.deltaTime * Mathf.Rad2Deg, body.angularVelocity) * go.transform.rotation;
				}
				HingeJoint joint = go.GetComponent<HingeJoint>();
				if (joint != null)
				{
					if (!joint.hasStart) { joint.hasStart = true; joint.startRotation = go.transform.localRotation; }
					// Snaps straight to the target angle in one step, ignoring spring, damper and
					// useMotor; Unity's joint pulls toward the target through the spring and
					// damper over time.
					if (joint.useSpring) go.transform.localRotation = joint.startRotation * Quaternion.AngleAxis(joint.spring.targetPosition, joint.axis);
				}
			}
			Contacts(Colliders(objects));
		}

		static void Contacts(List<Collider> colliders)
		{
			int n = colliders.Count;
			Vector3[] mins = new Vector3[n], maxs = new Vector3[n];
			Rigidbody[] bodies = new Rigidbody[n];
			for (int i = 0; i < n; i++)
			{
				colliders[i].Bounds(out mins[i], out maxs[i]);
				bodies[i] = colliders[i].attachedRigidbody;
			}
			HashSet<long> now = new HashSet<long>();
			Dictionary<long, Collider[]> pairs = new Dictionary<long, Collider[]>();
			for (int i = 0; i < n; i++)
				for (int j = i + 1; j < n; j++)
				{
					if (bodies[i] == null && bodies[j] == null) continue;
					if (bodies[i] == bodies[j]) continue;
					// Overlap is tested on world-aligned bounds, so a rotated box can touch before
					// its faces meet, and the contact point sent is the middle of the bounds'
					// overlap; Unity tests the actual shapes and reports real contact points.
					if (mins[i].x > maxs[j].x || mins[j].x > maxs[i].x || mins[i].y > maxs[j].y || mins[j].y > maxs[i].y
						|| mins[i].z > maxs[j].z || mins[j].z > maxs[i].z) continue;
					Collider a = colliders[i], b = colliders[j];
					long key = Key(a, b);
					now.Add(key);
					pairs[key] = new Collider[] { a, b };
					string phase = touching.Contains(key) ? "Stay" : "Enter";
					Send(a, b, phase, (Vector3.Max(mins[i], mins[j]) + Vector3.Min(maxs[i], maxs[j])) * 0.5f);
				}
			foreach (long key in touching)
				if (!now.Contains(key) && lastPairs.ContainsKey(key))
				{
					Collider[] pair = lastPairs[key];
					if (pair[0] && pair[1]) Send(pair[0], pair[1], "Exit", pair[0].transform.position);
				}
			touching = now;
			lastPairs = pairs;
		}

		static Dictionary<long, Collider[]> lastPairs = new Dictionary<long, Collider[]>();

		static long Key(Collider a, Collider b)
		{
			long x = a.GetInstanceID(), y = b.GetInstanceID();
			return x < y ? (x << 32) | y : (y << 32) | x;
		}

		static void Send(Collider a, Collider b, string phase, Vector3 point)
		{
			if (a.isTrigger || b.isTrigger)
			{
				Deliver(a, "OnTrigger" + phase, b);
				Deliver(b, "OnTrigger" + phase, a);
			}
			else
			{
				ContactPoint[] contacts = new ContactPoint[] { new ContactPoint { point = point } };
				Deliver(a, "OnCollision" + phase, new Collision { collider = b, contacts = contacts });
				Deliver(b, "OnCollision" + phase, new Collision { collider = a, contacts = contacts });
			}
		}

		// To the collider's object and to the object of the Rigidbody that it belongs to.
		static void Deliver(Collider self, string message, object arg)
		{
			if (!self) return;
			self.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			Rigidbody body = self.attachedRigidbody;
			if (body != null && body.gameObject != self.gameObject) body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}
	}

	public class NavMeshPath
	{
		public Vector3[] corners = new Vector3[0];
	}

	public static class NavMesh
	{
		// The straight way from start to target.
		public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
		{
			// The area mask and any obstacles are ignored and the result is always true, where
			// Unity returns false when no path is found.
			path.corners = new Vector3[] { sourcePosition, targetPosition };
			return true;
		}
	}
}
